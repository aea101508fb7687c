/*
 * Runs a modal dialog whose behaviour depends on IndexDialog. Each time it is enabled, it shows
 * strMessage, shifts left when the slider is open and pops its content in from zero scale. OK
 * performs the action for that dialog kind and, like Close, shrinks the content to zero. The
 * object then deactivates itself and restores the content scale for the next opening.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class DialogController : MonoBehaviour {

	public GameObject Content;
	public int IndexDialog;
	public TextMeshPro txtMessage;
	public string strMessage;
	public WindowsHeroSkill _windowsSkill;
	public GameObject UI_NewHero;
	public WindowsAutotap _windowsAutotap;
	GameController _gamecontroller;
	UIController _uiController;
	bool isAnswered;

	void Start()
	{
		_gamecontroller = GameObject.FindGameObjectWithTag ("_GameController").GetComponent<GameController> ();
		_uiController =GameObject.FindGameObjectWithTag("_UIController").GetComponent<UIController>();
	}
	void OnEnable()
	{
		txtMessage.text = strMessage;
		isAnswered = false;
		// With the slider open, the content sits 1.5 units left; otherwise it is centred on this
		// object.
		if (UIController._bSlider) {
			Content.transform.localPosition = new Vector3(-1.5f ,0 ,0);
		}
		else {
			Content.transform.localPosition = Vector3.zero;
		}
		// From() grows the content from zero up to its current scale, so the content must be at
		// scale one here, which OnCompleteZoomOut ensures after every close.
		Content.transform.DOScale (Vector3.zero,0.25f).From().SetEase(Ease.OutBack,3);
	}
	public void OnClickClose()
	{
		Content.transform.DOScale (Vector3.zero,0.25f).SetEase (Ease.InBack).OnComplete (OnCompleteZoomOut);
	}
	public void OnClickOK()
	{
		// Message and NotEnough open the slider if needed, close the skill window and select button
		// 0 or 4; the OpenHero kinds spawn the new-hero UI; FreezeTime spends 100 jewels to freeze
		// time; AutoRobot adds an auto-tapper. Only the first click acts: later ones during the
		// zoom-out do nothing.
		if (isAnswered) return;
		isAnswered = true;
		switch (IndexDialog) {
		case GameVariables.DialogMessage:
			if (!UIController._bSlider)
			{
				_uiController.onClickOutSlider();
			}
			_windowsSkill.onClickClose();
			_uiController.SetButtonSelected(0);
			break;
		case GameVariables.DialogOpenHero80:
			_uiController.onClickOutSlider();
			Instantiate (UI_NewHero);
			break;
		case GameVariables.DialogOpenHero160:
			_uiController.onClickOutSlider();
			Instantiate (UI_NewHero);
			break;
		case GameVariables.DialogFreezeTime:
			// With fewer than 100 jewels, nothing is spent and nothing is frozen, but the dialog
			// still closes.
			if (GameVariables.Jewel >= 100) {
				GameVariables.Jewel-=100;
				_gamecontroller.FreezeTime ();
			}
			break;
		case GameVariables.DialogAutoRobot:
			_windowsAutotap.NewAuto ();
			break;
		case GameVariables.DialogNotEnough:
			if (!UIController._bSlider)
			{
				_uiController.onClickOutSlider();
			}
			_windowsSkill.onClickClose();
			_uiController.SetButtonSelected(4);
			break;
		}
		Content.transform.DOScale (Vector3.zero,0.25f).SetEase (Ease.InBack).OnComplete (OnCompleteZoomOut);
	}
	void OnCompleteZoomOut()
	{
		gameObject.SetActive (false);
		Content.transform.localScale = Vector3.one;
	}
}
