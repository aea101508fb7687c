/*
 * Drives a tappable flying character. Start places it at the first waypoint of a DOTween path and
 * plays the path, pausing one second at every even waypoint after the first. A tap stops the path
 * and flies it straight to the last waypoint over four seconds. The tap also spawns a gift box,
 * which opens after two seconds and opens the ads window, and the character is then destroyed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Spine.Unity;

public class Angel : MonoBehaviour {

	public Transform Box;
	public GameObject GiftBox;
	public SkeletonAnimation anim;
	public DOTweenPath path;
	public Vector3 EndPoint;

	public void onTouchAngel() {
		GameVariables.TapAngel+=1;
		anim.state.SetAnimation(0, "mat", true);
		StartCoroutine(SpawnBox());
		path.DOKill();
		transform.DOMove(EndPoint,4).SetEase(Ease.Linear).OnComplete(OnComplete);
		// With the collider off, a second tap cannot count again or spawn another box.
		gameObject.GetComponent<BoxCollider> ().enabled = false;
	}
	public void OnWaypointChange(int waypointIndex)
	{
		if (waypointIndex > 0 && waypointIndex % 2 == 0) {
			StartCoroutine(PathDelay());
		}
	}
	public void OnComplete()
	{
		Destroy(gameObject);
	}
	IEnumerator PathDelay()
	{
		path.DOPause();
		yield return new WaitForSeconds(1f);
		path.DOPlay();
	}
	void Start () {
		EndPoint = path.wps [path.wps.Count - 1];
		transform.position = path.wps [0];
		path.tween.OnWaypointChange(OnWaypointChange);
		path.tween.OnComplete(OnComplete);
		path.DOPlay();
	}
	IEnumerator SpawnBox() {

		GameObject box_clone =Instantiate(GiftBox,Box.position,Quaternion.identity) as GameObject;
		yield return new WaitForSeconds (2f);
		box_clone.GetComponent<SkeletonAnimation> ().state.SetAnimation (0, "mo hop",false);
		GameObject.FindGameObjectWithTag("_UIController").GetComponent<UIController>().onClickWindowsAds();
		yield return new WaitForSeconds (1f);
		Destroy (box_clone);
	}
}
