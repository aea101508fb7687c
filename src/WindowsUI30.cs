/*
 * Shows a one-item gift and pays it. Type, NameItem, NumberItem and HeroID must be set before
 * Start, which shows the item's sprite and count and pops the window in. The first OK click spawns
 * NumberItem pickups of one unit each right away, chosen by Type: diamonds, jewels, or souls of
 * hero HeroID that fly to TransformEnemy. When the shrink tween ends, the OK-gift event fires and
 * the window is destroyed.
 */
using DG.Tweening;
using UnityEngine;
using System;
using TMPro;

public class WindowsUI30 : MonoBehaviour {
//=========================================
	public GameObject Content;
	public tk2dSprite item;
	public tk2dTextMesh number_item;

	public int Type;
	public string NameItem;
	public int NumberItem;
	public int HeroID;

	public GameObject Jewel;
	public GameObject Diamond;

	private GameController _gamecontroller;
	private bool isClaimed;

//=========================================
	private void Start () {
		_gamecontroller = GameObject.FindGameObjectWithTag ("_GameController").GetComponent<GameController>();
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3);

		item.SetSprite (NameItem);
		number_item.text = NumberItem.ToString();
		// tk2dTextMesh shows a new text only after Commit.
		number_item.Commit ();
	}

	public void OnClickOK() {
		// The reward spawns at once, not after the tween, so it is paid on the first click only.
		if (isClaimed) return;
		isClaimed = true;
		AudioController.Instance.PlayAudio (AudioController.Instance.effect_get_item);
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);

		// Any Type other than 0, 1 or 2 pays nothing, yet the window still closes and fires the
		// event.
		switch (Type) {
		case 0:	//Diamond
			for (int i = 0; i < NumberItem; i++) {
				GameObject _diamond = Instantiate (Diamond) as GameObject;
				_diamond.transform.position = Vector3.zero;
				_diamond.transform.rotation = Quaternion.identity;

				_diamond.GetComponent<Coin> ().id = 2;
				_diamond.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
				_diamond.GetComponent<Coin> ().DiamondNumber = 1;
			}
		break;
		case 1:	//Jewel
			for (int i = 0; i < NumberItem; i++) {
				GameObject _jewel = Instantiate (Jewel) as GameObject;
				_jewel.transform.position = Vector3.zero;
				_jewel.transform.rotation = Quaternion.identity;

				_jewel.GetComponent<Coin> ().id = 0;
				_jewel.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
				_jewel.GetComponent<Coin> ().JewelNumber = 1;
			}
		break;
		case 2:
			for (int i = 0; i < NumberItem; i++) {
				// HeroID indexes the controller's Souls prefabs, so it must be a valid index
				// there.
				GameObject _soul = Instantiate (_gamecontroller.Souls[HeroID]) as GameObject;
				_soul.transform.position = Vector3.zero;
				_soul.transform.rotation = Quaternion.identity;

				_soul.GetComponent<Soul> ().ID = HeroID;
				_soul.GetComponent<Soul> ().Number = 1;
				_soul.GetComponent<Soul> ().Target = _gamecontroller.TransformEnemy;
			}
		break;
		}
	}

	private void OnCompleteZoomOut () {
		// Fired before the window is deactivated and destroyed.
		EventManager.Fire_UI_OKGift_Listener ();

		this.gameObject.SetActive (false);
		Content.transform.localScale = Vector3.one;
		Destroy (this.gameObject);
	}
}
