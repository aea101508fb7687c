/*
 * Confirms buying NumberItem souls of hero IDItem for PriceItem jewels. OnEnable fills in the
 * name, icon and message and pops the window in. OK either pays, adds the souls and asks target's
 * WindowsHeroSkill to UpgradeSkill, or opens the not-enough dialog. Both paths then close the
 * window the same way Close does.
 */
using DG.Tweening;
using UnityEngine;
using TMPro;

public class WindowsUIConvert : MonoBehaviour {
//=========================================
	public GameObject UI_Dialog;
	public GameObject Content;
	public tk2dSprite UI_Icon;
	public TextMeshPro UI_Txt_Name;
	public TextMeshProUGUI UI_Txt_Mess;
	public GameObject UI_Icon_Jewel;
	public GameObject target;

	public int IDItem;
	public int NumberItem;
	public float PriceItem;
	public string strMess;

//=========================================
	private void OnEnable () {
		UI_Txt_Name.text = HeroProperties.Name [IDItem];
		UI_Icon.SetSprite (HeroProperties.HeroName [IDItem]);
		UI_Txt_Mess.text = strMess;

		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3);
	}

	public void OnClickClose() {
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	private void OnCompleteZoomOut () {
		this.gameObject.SetActive (false);
		// Full scale is restored here so that the next OnEnable's From tween grows the window from
		// zero instead of leaving it at zero.
		Content.transform.localScale = Vector3.one;
	}

	public void OnClickOK() {
		if (GameVariables.Jewel >= PriceItem) {
			GameVariables.Jewel -= PriceItem;
			HeroProperties.HeroSoul[IDItem] += NumberItem;
			target.GetComponent<WindowsHeroSkill> ().UpgradeSkill ();
		} else {
			// DialogNotEnough is the "buy more" prompt. This window still closes below, whether or
			// not the purchase went through.
			UI_Dialog.GetComponent<DialogController> ().IndexDialog = GameVariables.DialogNotEnough;
			UI_Dialog.GetComponent<DialogController> ().strMessage = "Not enough diamond. Are you buy more diamond?";
			UI_Dialog.SetActive (true);
		}
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}
}
