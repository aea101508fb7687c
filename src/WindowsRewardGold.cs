/*
 * Shows a fixed reward popup built from the game controller's baseGold. Start finds the
 * GameController by tag, pops the window in and shows baseGold * 5. The first OK click starts a
 * shrink tween. When it ends, it spawns 10 jewel pickups of 5 each, 20 gold pickups and 5 diamonds
 * of 1 each, all flying to the controller's _TransTarget, then hides the window.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;

public class WindowsRewardGold : MonoBehaviour {
//=========================================
	public GameObject Content;

	public GameObject Jewel;
	public GameObject Gold;
	public GameObject Diamond;
	public TextMeshPro Txt_Gold;

	private GameController _gamecontroller;
	private bool isClaimed;

//=========================================
	private void Start () {
		// FindGameObjectWithTag returns null when nothing has the tag, and the GetComponent call
		// then throws, so the scene needs an object tagged _GameController.
		_gamecontroller = GameObject.FindGameObjectWithTag ("_GameController").GetComponent<GameController>();
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3);

		Txt_Gold.text = "Gold x" + Util.DoubleConvert (_gamecontroller.baseGold * 5, 2);
	}

	public void OnClickOK() {
		// Each click's tween would pay on completion, so only the first click closes the popup.
		if (isClaimed) return;
		isClaimed = true;
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	private void OnCompleteZoomOut () {
		//Jewel
		for (int i = 0; i < 10; i++) {
			GameObject _jewel = Instantiate (this.Jewel) as GameObject;
			_jewel.transform.position = Vector3.zero;
			_jewel.transform.rotation = Quaternion.identity;

			_jewel.GetComponent<Coin> ().id = 0;
			_jewel.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
			_jewel.GetComponent<Coin> ().JewelNumber = 5;
		}
		//Coin
		for (int i = 0; i < 20; i++) {
			GameObject _coin = Instantiate (this.Gold) as GameObject;
			_coin.transform.position = Vector3.zero;
			_coin.transform.rotation = Quaternion.identity;

			_coin.GetComponent<Coin> ().id = 1;
			_coin.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
			// The 20 pickups split the amount shown in Start: baseGold 400 shows 2000 and pays 100
			// per pickup.
			_coin.GetComponent<Coin> ().GoldNumber = (_gamecontroller.baseGold * 5) / 20;
		}

		//Diamond
		for (int i = 0; i < 5; i++) {
			GameObject _diamond = Instantiate (this.Diamond) as GameObject;
			_diamond.transform.position = Vector3.zero;
			_diamond.transform.rotation = Quaternion.identity;

			_diamond.GetComponent<Coin> ().id = 2;
			_diamond.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
			_diamond.GetComponent<Coin> ().DiamondNumber = 1;
		}

		this.gameObject.SetActive (false);
		Content.transform.localScale = Vector3.one;
	}
}
