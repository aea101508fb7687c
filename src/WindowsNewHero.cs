/*
 * Presents a new hero: Start shows a random or given hero, and OK unlocks it, or gives ten souls
 * if it is already owned, then destroys the window and its target.
 */
using UnityEngine;

public class WindowsNewHero : MonoBehaviour {
	public GameObject[] Heroes;
	public GameObject target;
	public int IndexNewHero;
	[HideInInspector] public int iD;
	public int iDUnlock;

	// Use this for initialization
	void Start ()
	{
		switch (IndexNewHero) {
		case 1:
			// Integer Random.Range excludes the upper bound, so iD is 0, 1 or 2; any other
			// IndexNewHero keeps iD at 0.
			iD = Random.Range (0, 3);
			break;
		case 2: 
			iD = iDUnlock;
			break;
		}
		Heroes [iD].SetActive (true);
	}

	public void OnClickOK ()
	{
		if (GameVariables.TutorialIndex == 9) {
			EventManager.FireCloseTutorialListener ();
			EventManager.FireOpenTutorialListener ();
			gameObject.layer = LayerMask.NameToLayer ("Tutorial");
		}
		// Create New Hero ?
		if (HeroProperties.HeroUnlock [iD] == 0) {
			HeroProperties.HeroUnlock [iD] = 1;
			HeroProperties.HeroLevel [iD]++;
			EventManager.FireHeroUnlockListener(iD);
			EventManager.FireHeroLevelUpListener(iD);
		} else {
			HeroProperties.HeroSoul[iD] += 10;
		}

		if(target != null)
			Destroy(target);
		Destroy (gameObject);
	}
}
