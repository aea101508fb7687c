/*
 * Asks the player to pay jewels to reset one skin timer. The opener sets IndexSkill and strMess
 * first, because OnEnable copies strMess into the text and clears isPaid. OnClickOK either pays or
 * sends the player to the slider, and both close paths shrink Content, deactivate the window and
 * restore the scale for the next pop-in.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class WindowsNotEnough : MonoBehaviour {
	public GameObject Content;
	public TextMeshProUGUI UI_Txt_Mess;
	public int IndexSkill;
	public string strMess;
	private UIController _uiController;
	private bool isPaid;
	// Use this for initialization
	void Start () {
		// The controller is found once by tag; OnClickOK needs it only when jewels are short.
		_uiController = GameObject.FindGameObjectWithTag("_UIController").GetComponent<UIController>();
	}

	void OnEnable ()
	{
		UI_Txt_Mess.text = strMess;
		// Clearing the flag on each opening lets the reused window take one payment each time it
		// is shown.
		isPaid = false;
		Content.transform.DOScale (Vector3.zero, 0.25f).From().SetEase (Ease.OutBack, 3f);
	}

	public void OnClickClose ()
	{
		Content.transform.DOScale (Vector3.zero, 0.25f).SetEase (Ease.InBack).OnComplete (OnCompleteZoomOut);
	}
	
	void OnCompleteZoomOut(){
		gameObject.SetActive (false);
		Content.transform.localScale = Vector3.one;
	}

	public void OnClickOK ()
	{
		// Each case pays gems to reset that skin's timer: slot 0 costs 10 gems, slot 1 costs 30,
		// and the others cost 20. If gems are short, it opens the slider and selects button 4. The
		// window closes afterwards either way, and clicks during the zoom-out pay nothing more.
		if (isPaid) return;
		isPaid = true;
		// An IndexSkill outside 0 to 5 matches no case, so nothing is paid but the window still
		// closes.
		switch (IndexSkill) {
		case 0:
			if (GameVariables.Jewel >= 10) {
				GameVariables.Jewel -= 10;
				PlayerProperties.PlayerSkinTime [0] = 0;
			} else {
				if(!UIController._bSlider)
					_uiController.onClickOutSlider();
				_uiController.SetButtonSelected(4);
			}
			break;
		case 1:
			if (GameVariables.Jewel >= 30) {
				GameVariables.Jewel -= 30;
				PlayerProperties.PlayerSkinTime [1] = 0;
			} else {
				if(!UIController._bSlider)
					_uiController.onClickOutSlider();
				_uiController.SetButtonSelected(4);
			}
			break;
		case 2:
			if (GameVariables.Jewel >= 20) {
				GameVariables.Jewel -= 20;
				PlayerProperties.PlayerSkinTime [2] = 0;
			} else {
				if(!UIController._bSlider)
					_uiController.onClickOutSlider();
				_uiController.SetButtonSelected(4);
			}
			break;
		case 3:
			if (GameVariables.Jewel >= 20) {
				GameVariables.Jewel -= 20;
				PlayerProperties.PlayerSkinTime [3] = 0;
			} else {
				if(!UIController._bSlider)
					_uiController.onClickOutSlider();
				_uiController.SetButtonSelected(4);
			}
			break;
		case 4:
			if (GameVariables.Jewel >= 20) {
				GameVariables.Jewel -= 20;
				PlayerProperties.PlayerSkinTime [4] = 0;
			} else {
				if(!UIController._bSlider)
					_uiController.onClickOutSlider();
				_uiController.SetButtonSelected(4);
			}
			break;
		case 5 :
			if (GameVariables.Jewel >= 20) {
				GameVariables.Jewel -= 20;
				PlayerProperties.PlayerSkinTime [5] = 0;
			} else {
				if(!UIController._bSlider)
					_uiController.onClickOutSlider();
				_uiController.SetButtonSelected(4);
			}
			break;
		}
		Content.transform.DOScale (Vector3.zero, 0.25f).SetEase (Ease.InBack).OnComplete (OnCompleteZoomOut);
	}
}
