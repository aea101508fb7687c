/*
 * A soul pickup is flung in a random direction. After one to three seconds it spawns a message one
 * unit left of and two above Target, adds Number to hero ID's soul count, notifies listeners and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Soul : MonoBehaviour {
	public Rigidbody2D Rigid2D;
	public int ID;
	public Transform Target;
	public GameObject SoulMessage;
	public int Number;
		
	IEnumerator Start () {
		Rigid2D.AddForce (Random.insideUnitCircle * 500);
		yield return new WaitForSeconds (Random.Range (1f,3f));
		GameObject clone = Instantiate (SoulMessage, Target.position-new Vector3(1,-2,0), Quaternion.identity) as GameObject;
		clone.GetComponent<SoulMessage> ().SpriteName = HeroProperties.SoulName[ID];
		clone.GetComponent<SoulMessage> ().SoulName = HeroProperties.Name[ID];
		clone.GetComponent<SoulMessage> ().SoulNumber = Number;
		HeroProperties.HeroSoul[ID] += Number;
		EventManager.FireIncreaseSoulListener ();
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Reports whether hero ID holds at least 10 souls, then destroys this object.
	/// </summary>
	void IsSoul(){
		if (HeroProperties.HeroSoul[ID] >= 10) {
			EventManager.FireIsSoulListener (true);
		} else {
			EventManager.FireIsSoulListener (false);
		}
		Destroy (gameObject);
	}
}
