/*
 * Shows the offline gold reward window and pays it out. OnEnable raises gold by the VIP
 * percentage, shows it, and greys out whichever of the 50 and 150 jewel buttons the player cannot
 * afford. A click in OnClickRevice takes any jewels and starts a shrink tween. When the tween ends
 * it calls OnCompleteZoomOut with the chosen multiplier; closing goes the same way with 0 and pays
 * nothing. The payout hides the window and _target and spawns 20 Coin clones that split 1, 2 or 10
 * times gold. gold has to be set before the window is enabled, since OnEnable reads it.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;
public class WindowsOffline : MonoBehaviour {
//=========================================
	public GameController _gamecontroller;

	public GameObject _target;
	public GameObject Coin;
	public GameObject Content;
	public TextMeshPro txtGold;
	public tk2dSprite Up_2;
	public tk2dSprite Down_2;
	public tk2dSprite Up_10;
	public tk2dSprite Down_10;


	public double gold;
	private bool isClaimed;

//=========================================
	private void OnEnable () {
		AudioController.Instance.PlayAudio (AudioController.Instance.effect_open_windows);
		isClaimed = false;

		if (GameVariables.Vip > 0) {
			// VipProperty[0] is read as a percent: gold 1000 with a value of 20 becomes 1000 * 1.2
			// = 1200.
			gold = gold * (1f + (GameVariables.VipProperty [0] / 100f));
		}

		txtGold.text = Util.DoubleConvert (gold, 2);
		// These sprites only show whether the player can afford each option; the jewel checks in
		// OnClickRevice decide whether a paid option goes through.
		if (GameVariables.Jewel >= 50) {
			Up_2.SetSprite("ui_btn_buy_normal");
			Down_2.SetSprite("ui_btn_buy_activity");
		} else {
			Up_2.SetSprite("ui_btn_disabled");
			Down_2.SetSprite("ui_btn_disabled");
		}
		if (GameVariables.Jewel >= 150) {
			Up_10.SetSprite("ui_btn_buy_normal");
			Down_10.SetSprite("ui_btn_buy_activity");
		} else {
			Up_10.SetSprite("ui_btn_disabled");
			Down_10.SetSprite("ui_btn_disabled");
		}

		// From() tweens from zero up to the current scale, so the window pops in with an OutBack
		// overshoot.
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3);
	}

	public void OnClickClose() {
        AudioController.Instance.PlayAudio (AudioController.Instance.effect_close_windows);
        Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(() => { this.OnCompleteZoomOut (0); } );
	}

	private void OnCompleteZoomOut (int intParams) {
		this.gameObject.SetActive (false);
		// Restores the full scale that the close tween left at zero; otherwise the next OnEnable
		// would tween from zero to zero and the window would stay invisible.
		Content.transform.localScale = Vector3.one;
		// intParams 0 matches no case, so closing hides the window without paying.
		switch (intParams) { // Type = 0: Close, 1: Gold X1, 2: Gold X2, 3: Gold X10
		case 1:
			_target.SetActive (false);
			//Coin
			for (int i = 0; i < 20; i++) {
				GameObject _coin = Instantiate (this.Coin) as GameObject;
				_coin.transform.position = this.transform.position;
				_coin.transform.rotation = Quaternion.identity;

				_coin.GetComponent<Coin> ().id = 1;
				_coin.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
				// Each of the 20 coins carries a twentieth, so together they pay gold once: 1200
				// gold gives 60 per coin, and case 3 gives 1200 * 10 / 20 = 600 per coin.
				_coin.GetComponent<Coin> ().GoldNumber = gold / 20;
			}
		break;
		case 2:
			_target.SetActive (false);
			//Coin
			for (int i = 0; i < 20; i++) {
				GameObject _coin = Instantiate (this.Coin) as GameObject;
				_coin.transform.position = this.transform.position;
				_coin.transform.rotation = Quaternion.identity;

				_coin.GetComponent<Coin> ().id = 1;
				_coin.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
				_coin.GetComponent<Coin> ().GoldNumber = (gold * 2) / 20;
			}
		break;
		case 3:
			_target.SetActive (false);
			//Coin
			for (int i = 0; i < 20; i++) {
				GameObject _coin = Instantiate (this.Coin) as GameObject;
				_coin.transform.position = this.transform.position;
				_coin.transform.rotation = Quaternion.identity;

				_coin.GetComponent<Coin> ().id = 1;
				_coin.GetComponent<Coin> ().TransTarget = _gamecontroller._TransTarget;
				_coin.GetComponent<Coin> ().GoldNumber = (gold * 10) / 20;
			}
		break;
		}
	}

	public void OnClickRevice (tk2dUIItem uiitem) {
		// The button's Index component picks the option: 1 is free, 2 costs 50 jewels and 3 costs
		// 150. A window pays one option: clicks during its closing tween do nothing.
		if (isClaimed) return;
		int iType = uiitem.gameObject.GetComponent<Index> ().index;
		switch (iType) {
		case 1:
			isClaimed = true;
			Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(() => { this.OnCompleteZoomOut (1); } );
		break;
		case 2:
			if (GameVariables.Jewel >= 50) {
				isClaimed = true;
				GameVariables.Jewel -= 50;
				Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(() => { this.OnCompleteZoomOut (2); } );
			}
		break;
		case 3:
			if (GameVariables.Jewel >= 150) {
				isClaimed = true;
				GameVariables.Jewel -= 150;
				Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(() => { this.OnCompleteZoomOut (3); } );
			}
		break;
		}
	}
}
