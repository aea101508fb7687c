/*
 * Handles the settings menu buttons. The gear button spins half a turn and, when the spin ends,
 * shows or hides the audio, rate and Facebook buttons. The audio button flips GameVariables.Audio
 * between 1 and 0 and swaps its sprite to match.
 */
using UnityEngine;
using DG.Tweening;

public class BtnOptions : MonoBehaviour {

	public GameObject BtnSetting;
	public GameObject BtnAudio;
	public GameObject BtnRate;
	public GameObject BtnFacebook;
	private bool isSetting = false;
	public void OnClickSetting()
	{
		AudioController.Instance.PlayAudio (AudioController.Instance.effect_click_btn);
		// The direction comes from isSetting, which flips only in the completion callback: opening
		// spins by -180 and closing by +180.
		BtnSetting.transform.DORotate(new Vector3(0, 0, isSetting ? 180 : - 180), 0.5f, RotateMode.WorldAxisAdd).OnComplete(OnCompleteCallback);
	}
	public void OnClickAudio()
	{
		AudioController.Instance.PlayAudio (AudioController.Instance.effect_click_btn);
		if (GameVariables.Audio == 1) {
			GameVariables.Audio =0;
			BtnAudio.GetComponent<tk2dSprite> ().SetSprite ("ui_btn_sound_c");
		} else {
			GameVariables.Audio =1;
			BtnAudio.GetComponent<tk2dSprite> ().SetSprite ("ui_btn_sound_a");
		}
	}
	void OnCompleteCallback()
	{
		if (! isSetting) {
			isSetting = true;
			BtnAudio.SetActive(true);
			BtnRate.SetActive(true);
			BtnFacebook.SetActive(true);
		} else {
			isSetting = false;
			BtnAudio.SetActive(false);
			BtnRate.SetActive(false);
			BtnFacebook.SetActive(false);
		}
	}
	public void OnClickRate() {
		UniRate.Instance.RateIfNetworkAvailable ();
	}
	void OnClickFacebook()
	{
		float time = Time.timeSinceLevelLoad;
		Application.OpenURL("fb://profile/YOUR_FACEBOOK_PAGE_ID");
		// The web page is also opened when no more than one second of level time passed across the
		// first OpenURL call.
		if(Time.timeSinceLevelLoad - time <= 1.0f /* Arbitrary */){
			Application.OpenURL("https://www.facebook.com/MileRex/");
		}
	}
}
