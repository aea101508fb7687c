/*
 * Runs two separate free-gift countdowns, normal and special, held as whole seconds in
 * GameVariables.NormalTime and GameVariables.SpecialTime. Start begins one tick per timer. Each
 * tick takes one second off, shows the rest as hh : mm : ss and schedules itself again with Invoke
 * until the count reaches zero, when it shows the notification and the ready sprites. OnEnable
 * repaints the buttons from the current counts. A click on a timer at zero resets it, restarts its
 * tick and opens a new-hero window with a random id; otherwise it opens a diamond-cost dialog.
 */
using UnityEngine;
using System;

public class UIDailyGift : MonoBehaviour
{
	public tk2dSprite BtnUpNormalOpen, BtnDownNormalOpen, BtnUpSpecialOpen, BtnDownSpecialOpen;
	public TMPro.TextMeshPro Txt_NormalTime, Txt_SpecialTime;
	public UIController _UIController;
	public GameObject UI_NewHero, UI_Dialog, Notifi_Normal, Notifi_Special;

	void Start ()
	{
		// Both ticks run even when a count is already zero; they then just show the ready state
		// and stop.
		Normal_Invoke ();
		Special_Invoke ();
	}

	void OnEnable ()
	{
		// Only repaints sprites and notifications here; it does not start or stop any tick.
		if (GameVariables.NormalTime > 0) {
			Notifi_Normal.SetActive (false);
			BtnUpNormalOpen.SetSprite ("ui_tavern_btn_free_3");
			BtnDownNormalOpen.SetSprite ("ui_tavern_btn_free_3");
		} else {
			Notifi_Normal.SetActive (true);
			BtnUpNormalOpen.SetSprite ("ui_tavern_btn_free_1");
			BtnDownNormalOpen.SetSprite ("ui_tavern_btn_free_2");
		}

		if (GameVariables.SpecialTime > 0) {
			Notifi_Special.SetActive (false);
			BtnUpSpecialOpen.SetSprite ("ui_tavern_btn_free_3");
			BtnDownSpecialOpen.SetSprite ("ui_tavern_btn_free_3");
		} else {
			Notifi_Special.SetActive (true);
			BtnUpSpecialOpen.SetSprite ("ui_tavern_btn_free_1");
			BtnDownSpecialOpen.SetSprite ("ui_tavern_btn_free_2");
		}
	}

	void Normal_Invoke ()
	{
		if (GameVariables.NormalTime > 0) {
			GameVariables.NormalTime--;
			// Example: NormalTime 10800 is decremented to 10799, which gives 2 h 59 m 59 s and
			// shows "02 : 59 : 59". Hours is the 0–23 hour component of the span.
			TimeSpan span = TimeSpan.FromSeconds (GameVariables.NormalTime);
			int H = span.Hours;
			int M = span.Minutes;
			int S = span.Seconds;
			string Hour, Minute, Second;
			// Pads each part to two digits, so 7 becomes "07" and 12 stays "12".
			if (H > 9) {
				Hour = H.ToString ();
			} else {
				Hour = "0" + H;
			}
			if (M > 9) {
				Minute = M.ToString ();
			} else {
				Minute = "0" + M;
			}
			if (S > 9) {
				Second = S.ToString ();
			} else {
				Second = "0" + S;
			}
			Txt_NormalTime.text = Hour + " : " + Minute + " : " + Second;
			// Rescheduling one second later is what keeps the countdown running.
			Invoke ("Normal_Invoke", 1);
		} else {
			// At zero the gift is ready: the notification shows, the buttons get the free-open
			// sprites and any pending tick is cancelled.
			Notifi_Normal.SetActive (true);
			BtnUpNormalOpen.SetSprite ("ui_tavern_btn_free_1");
			BtnDownNormalOpen.SetSprite ("ui_tavern_btn_free_2");
			CancelInvoke ("Normal_Invoke");
		}
	}

	void Special_Invoke ()
	{
		if (GameVariables.SpecialTime > 0) {
			GameVariables.SpecialTime--;
			TimeSpan span = TimeSpan.FromSeconds (GameVariables.SpecialTime);
			int H = span.Hours;
			int M = span.Minutes;
			int S = span.Seconds;
			string Hour, Minute, Second;
			if (H > 9) {
				Hour = H.ToString ();
			} else {
				Hour = "0" + H;
			}
			if (M > 9) {
				Minute = M.ToString ();
			} else {
				Minute = "0" + M;
			}
			if (S > 9) {
				Second = S.ToString ();
			} else {
				Second = "0" + S;
			}
			Txt_SpecialTime.text = Hour + " : " + Minute + " : " + Second;
			Invoke ("Special_Invoke", 1);
		} else {
			Notifi_Special.SetActive (true);
			BtnUpSpecialOpen.SetSprite ("ui_tavern_btn_free_1");
			BtnDownSpecialOpen.SetSprite ("ui_tavern_btn_free_2");
			CancelInvoke ("Special_Invoke");
		}
	}

	public void OnClickOpenNormal ()
	{
		if (GameVariables.NormalTime <= 0) {
			Notifi_Normal.SetActive (false);
			BtnUpNormalOpen.SetSprite ("ui_tavern_btn_free_3");
			BtnDownNormalOpen.SetSprite ("ui_tavern_btn_free_3");
			// 10800 seconds is three hours. Setting it before the call to Normal_Invoke starts the
			// countdown loop again; a call still pending from the last second is cancelled first.
			GameVariables.NormalTime = 10800;

			CancelInvoke ("Normal_Invoke");
			Normal_Invoke ();
			_UIController.onClickOutSlider ();

			GameObject Panel = Instantiate (UI_NewHero) as GameObject;
			// The int overload of Random.Range excludes its upper bound, so the id is 0–9.
			Panel.GetComponent<WindowsNewHero> ().iD = UnityEngine.Random.Range (0, 10);
		} else {
			// While the timer still runs, the dialog gets an index and a message and is then
			// shown.
			UI_Dialog.GetComponent<DialogController> ().IndexDialog = GameVariables.DialogOpenHero80;
			UI_Dialog.GetComponent<DialogController> ().strMessage = "You need 80 Diamond to unlock one heroes";
			UI_Dialog.SetActive (true);
		}
	}

	public void OnClickOpenSpecial ()
	{
		if (GameVariables.SpecialTime <= 0) {
			Notifi_Special.SetActive (false);
			BtnUpSpecialOpen.SetSprite ("ui_tavern_btn_free_3");
			BtnDownSpecialOpen.SetSprite ("ui_tavern_btn_free_3");
			// 21600 seconds is six hours.
			GameVariables.SpecialTime = 21600;

			CancelInvoke ("Special_Invoke");
			Special_Invoke ();
			_UIController.onClickOutSlider ();
			GameObject Panel = Instantiate (UI_NewHero) as GameObject;
			// Ids 10–29, the upper bound being excluded.
			Panel.GetComponent<WindowsNewHero> ().iD = UnityEngine.Random.Range (10, 30);
		} else {
			UI_Dialog.GetComponent<DialogController> ().IndexDialog = GameVariables.DialogOpenHero160;
			UI_Dialog.GetComponent<DialogController> ().strMessage = "You need 160 Diamond to unlock one heroes";
			UI_Dialog.SetActive (true);
		}
	}
}
