/*
 * Animates a dropped pickup. On start it plays the drop sound and is pushed in a random direction
 * by physics. After 1.5 to 3 seconds it flies along a curved path to the HUD target chosen by id
 * and pulses that target. It then adds its gold, jewel and diamond amounts to GameVariables and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using PathologicalGames;

public class Coin : MonoBehaviour {

	public int id;
	public Rigidbody2D Rigid2D;
	public Transform[] TransTarget;
	public int JewelNumber;
	public double GoldNumber;
	public int DiamondNumber;

	void Start()
	{
		AudioController.Instance.PlayAudio (AudioController.Instance.effect_gold_drop);
		Rigid2D.AddForce(Random.insideUnitCircle* 500);
		StartCoroutine (move ());
	}
	IEnumerator move() {
		yield return new WaitForSeconds(Random.Range(1.5f, 3.0f));
		Rigid2D.isKinematic = true;
		// The path climbs toward y = 2.95 in fifths of the distance. For example, from y = -1 the
		// step is 0.79, giving points at -1, -0.21, 0.58 and 2.16 before the target, while x
		// bulges right by up to 0.4.
		float distance = Mathf.Abs(2.95f - transform.position.y);
		float step = distance / 5;
		Vector3[] v3 = new Vector3[5];

		v3[0] = new Vector3(transform.position.x, transform.position.y, 0f); 
		v3[1] = new Vector3(transform.position.x + 0.2f, transform.position.y + step, 0f);
		v3[2] = new Vector3(transform.position.x + 0.4f, transform.position.y + 2 * step, 0f);
		v3[3] = new Vector3(transform.position.x + 0.2f, transform.position.y + 4 * step, 0f);
		v3[4] = TransTarget[id].position;

		transform.DOPath(v3,0.8f,PathType.CatmullRom,PathMode.TopDown2D).SetEase(Ease.OutQuad).OnComplete(onMoveComplete);
	}

	void onMoveComplete()
	{
		TransTarget[id].DOScale(new Vector3(1.15f,1.15f,1.15f),0.05f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).OnComplete(onScaleComplete);
		if (GoldNumber > 0) {
			GameVariables.Gold += GoldNumber * GameVariables.IncreaseGoldPercent;
			EventManager.FireIncreaseCoinListener ();
		}
		GameVariables.Jewel+=JewelNumber;
		if (DiamondNumber > 0) {
			GameVariables.Diamond+=DiamondNumber;
			EventManager.FireIncreaseDiamondListener ();
		}
		Destroy (gameObject);
	}
	void onScaleComplete()
	{
		TransTarget [id].localScale = Vector3.one;
	}
}
