/*
 * Drives the main game HUD. On start it picks the game state from tutorial progress, selects the
 * first tab, restores the skill lock and cooldown overlays, resumes any auto-tap countdown, and
 * resets the daily boss-fight count when the day changes. Skill buttons start a Player coroutine,
 * then a DOTween display countdown, then a per-second Invoke chain that counts down cooldown
 * seconds kept in static PlayerProperties arrays. Update rebuilds the tap-damage and DPS labels
 * every frame from static player and hero stats. The ad warning slides a panel in, counts down
 * five seconds, then shows a full-screen ad, and a pause cancels that countdown.
 */
using System;
using System.Collections;
using DG.Tweening;
using Heyzap;
using TMPro;
using UnityEngine;

public class UIController : MonoBehaviour
{
	/// <summary>
	/// The skill buttons are gated on its SkillActive flags, and OnClickSkill starts its Skin_N
	/// coroutines.
	/// </summary>
	public Player PlayerScript;
	public GameObject Slider;
	public tk2dSprite BtnSlider;
	/// <summary>
	/// Indexed in parallel with IconNames rows. Each button needs a tk2dSprite and a first child
	/// with a tk2dSprite, and there can be no more buttons than IconNames rows.
	/// </summary>
	public GameObject[] SwitchButtons;
	/// <summary>
	/// May be shorter than SwitchButtons, because SetButtonSelected bounds-checks it. A button
	/// without content only swaps its sprites.
	/// </summary>
	public GameObject[] TabContents;
	/// <summary>
	/// SkinUnlock indexes this with PlayerSkinUnlock positions, so it needs at least as many
	/// entries as that array.
	/// </summary>
	public GameObject[] UI_SkinLock;
	/// <summary>
	/// Per-skill cooldown overlays for indices 0 to 5. Child 0 of each holds the TextMeshPro
	/// countdown.
	/// </summary>
	public GameObject[] UI_SkinLoad;
	public GameObject UI_Achivement;
	public GameObject UI_Everday;
	public GameObject UI_EggBeater;
	public GameObject UI_HeroSkillPanel;
	public GameObject UI_Message;
	public GameObject UI_FreezeTime;
	public GameObject UI_Robot;
	public GameObject UI_VIP;
	public GameObject UI_WindowsAds;
	public GameObject UI_NotEnough;
	public GameObject UI_BuyGold;
	public TextMeshPro UI_AutoTime;
	public tk2dSprite UI_IconHero;
	public TextMeshPro UI_TextNotice;
	public TextMeshPro UI_Remaining;
	public TextMeshPro UI_TapDamage;
	public TextMeshPro UI_DPS;
	public GameObject UI_AdWarning;
	public TextMeshPro UI_TxtAdCD;

	[SerializeField]
	private WindowsAutotap _windowsAutoTap;

	/// <summary>
	/// True while the slider is out at x = -3.6. Being static, it is shared by every instance and
	/// outlives this object.
	/// </summary>
	public static bool _bSlider;

	/// <summary>
	/// Holds the running CD_ADS coroutine so OnApplicationPause can stop it.
	/// </summary>
	private Coroutine coroutineAd;

	public TextMeshPro[] _priceTxt;

	public static bool _isSetText;

	/// <summary>
	/// Row i gives the icon sprites for tab button i: column 0 when unselected, column 1 when
	/// selected.
	/// </summary>
	private readonly string[][] IconNames = new string[][]
	{
		new string[]
		{
			"ui_btn_yx_a",
			"ui_btn_yx_b"
		},
		new string[]
		{
			"ui_btn_yb_a",
			"ui_btn_yb_b"
		},
		new string[]
		{
			"ui_btn_jg_a",
			"ui_btn_jg_b"
		},
		new string[]
		{
			"ui_btn_scp_a",
			"ui_btn_scp_b"
		},
		new string[]
		{
			"ui_btn_shop_a",
			"ui_btn_shop_b"
		}
	};

	/// <summary>
	/// Day of the year captured in Awake. Start compares it with the saved DaySave to detect a new
	/// day.
	/// </summary>
	private int Day = -1;

	private void Awake()
	{
		Day = DateTime.Now.DayOfYear;
	}

	private void Start()
	{
		// TutorialIndex 1 enters the Tutorial state, and any other value enters Game.
		if (GameVariables.TutorialIndex == 1)
		{
			GameManager.Instance.SetGameState(GameState.Tutorial);
		}
		else
		{
			GameManager.Instance.SetGameState(GameState.Game);
		}
		// Selecting tab 0 first gives every tab its sprite and position at startup.
		SetButtonSelected(0);
		SkinUnlock();
		SkinLoading();
		// Below 15 the notice text and hero icon are filled from UnlockIndex. From 15 on, the
		// icon's parent is hidden instead.
		if (GameVariables.UnlockIndex < 15)
		{
			SetUITextUnlockWithBoss();
			SetUIIconUnlockWithBoss();
		}
		else
		{
			DisableUnlockWithBoss();
		}
		// Only the first nonzero slot is used, and its index goes into GameVariables.indexStatic,
		// which Auto_Invoke reads. For example, with AutoTime {0, 90, 30}, indexStatic becomes 1
		// and the label shows 90 seconds.
		for (int i = 0; i < GameVariables.AutoTime.Length; i++)
		{
			if (GameVariables.AutoTime[i] != 0)
			{
				GameVariables.indexStatic = i;
				UI_AutoTime.gameObject.SetActive(true);
				TimeSpan timeSpan = TimeSpan.FromSeconds(GameVariables.AutoTime[GameVariables.indexStatic]);
				UI_AutoTime.text = Util.FormatTime(timeSpan);
				// The countdown ticks only if auto mode is still on. Otherwise the label shows the
				// remaining time, frozen.
				if (PlayerProperties.isAuto)
				{
					Auto_Invoke();
				}
				break;
			}
		}
		// Runs once per new day of the year. BossFight resets to 3 plus the VIP bonus, so a bonus
		// of 2 gives 5. Only DaySave is written to PlayerPrefsX here.
		if (GameVariables.DaySave != Day)
		{
			GameVariables.DaySave = Day;
			GameVariables.BossFight = 3;
			GameVariables.BossFight += (int)GameVariables.VipProperty[1];
			PlayerPrefsX.SetInt("DaySave", GameVariables.DaySave);
		}
	}

	private void OnEnable()
	{
		// Pairing this with the unsubscribe in OnDisable keeps a disabled controller from
		// receiving the event and stops the handler being added twice.
		EventManager.UI_OKGift_Listener += On_UI_OKGift_Listener;
	}

	private void OnDisable()
	{
		EventManager.UI_OKGift_Listener -= On_UI_OKGift_Listener;
	}

	private void Update()
	{
		// Shown tap damage is the player's own damage plus the hero-based share from
		// GetDamagePercentDPS, recomputed every frame.
		UI_TapDamage.text = "Tap Damage: <#ffff00ff>" + Util.DoubleConvert(GetPlayerDamage() + GetDamagePercentDPS(), 2) + "</color>";
		UI_DPS.text = "DPS: <#ffff00ff>" + Util.DoubleConvert(GetDPS(), 2) + "</color>";
	}

	private void OnApplicationPause(bool statusPause)
	{
		// Pausing mid-countdown stops CD_ADS and slides the warning back to x = -2.5, so the
		// full-screen ad at the end of the coroutine does not run.
		if (statusPause && coroutineAd != null)
		{
			StopCoroutine(coroutineAd);
			UI_AdWarning.transform.DOLocalMoveX(-2.5f, 0.5f).SetEase(Ease.Linear);
		}
	}

	/// <summary>
	/// The gift event opens the same panel as the egg-beater button, click sound included.
	/// </summary>
	private void On_UI_OKGift_Listener()
	{
		onClickEggBeater();
	}

	public void onClickAchivement()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		UI_Achivement.SetActive(true);
	}

	public void onClickEverday()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		UI_Everday.SetActive(true);
	}

	public void onClickEggBeater()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		UI_EggBeater.SetActive(true);
	}

	public void onClickFreezeTime()
	{
		// The dialog is configured before SetActive, so the panel has its index and message when
		// it becomes active.
		UI_FreezeTime.GetComponent<DialogController>().IndexDialog = GameVariables.DialogFreezeTime;
		UI_FreezeTime.GetComponent<DialogController>().strMessage = "You need 100 Diamond to freeze BOSS";
		UI_FreezeTime.SetActive(true);
	}

	public void onClickRobot()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		UI_Robot.SetActive(true);
	}

	public void onClickVIP()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		UI_VIP.SetActive(true);
	}

	public void onClickWindowsAds()
	{
		UI_WindowsAds.SetActive(true);
	}

	public void onClickBuyGold()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		UI_BuyGold.SetActive(true);
	}

	/// <summary>
	/// Opening moves the slider to x = -3.6, unflips the button and reselects tab 0. Closing moves
	/// it to -0.15 and mirrors the button with a negative x scale. Each move is 0.25 seconds,
	/// linear.
	/// </summary>
	public void onClickOutSlider()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		if (!_bSlider)
		{
			_bSlider = true;
			Slider.transform.DOLocalMoveX(-3.6f, 0.25f).SetEase(Ease.Linear);
			BtnSlider.scale = new Vector3(1f, 1f, 1f);
			SetButtonSelected(0);
		}
		else
		{
			_bSlider = false;
			Slider.transform.DOLocalMoveX(-0.15f, 0.25f).SetEase(Ease.Linear);
			BtnSlider.scale = new Vector3(-1f, 1f, 1f);
		}
	}

	public void onClickButtonSwitch(tk2dUIItem uiitem)
	{
		// The tab comes from the clicked object's Index component, which must match the button's
		// position in SwitchButtons.
		int index = uiitem.gameObject.GetComponent<Index>().index;
		SetButtonSelected(index);
	}

	public void onClickHeroList(tk2dUIItem uiitem)
	{
		UI_HeroSkillPanel.SetActive(true);
	}

	/// <summary>
	/// Ends on tab 4, opening the slider first if it is closed (that path briefly selects tab 0).
	/// </summary>
	public void onClickOnBar()
	{
		if (!_bSlider)
		{
			onClickOutSlider();
		}
		SetButtonSelected(4);
	}

	/// <summary>
	/// Rewrites every tab on each call. The chosen tab gets its selected sprites and moves to x =
	/// -1.489, and the rest get unselected sprites at x = 3. The click sound also plays for calls
	/// from code, such as Start.
	/// </summary>
	public void SetButtonSelected(int _index)
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		for (int i = 0; i < SwitchButtons.Length; i++)
		{
			if (i == _index)
			{
				SwitchButtons[i].GetComponent<tk2dSprite>().SetSprite("ui_btn_bg_b");
				SwitchButtons[i].transform.GetChild(0).gameObject.GetComponent<tk2dSprite>().SetSprite(IconNames[i][1]);
				if (i < TabContents.Length)
				{
					TabContents[i].transform.localPosition = new Vector3(-1.489f, 2.9f, 0f);
				}
				// Selecting tab 3 refreshes the remaining boss-fight text. Selecting tab 1 during
				// tutorial steps 3, 5 or 10 fires close then open on the tutorial listeners, in
				// that order.
				switch (i)
				{
				case 0:
					break;
				case 3:
					// For example, BossFight 5, Vip 2 and VipProperty[1] 2 give "Remaining: 5
					// (VIP2: +2)" with colour tags.
					UI_Remaining.text = "Remaining: " + GameVariables.BossFight + " (VIP<#ffff00ff>" + GameVariables.Vip + "</color>: <#ffa500ff>+" + GameVariables.VipProperty[1] + "</color>)";
					break;
				case 1:
					if (GameVariables.TutorialIndex == 3 || GameVariables.TutorialIndex == 5 || GameVariables.TutorialIndex == 10)
					{
						EventManager.FireCloseTutorialListener();
						EventManager.FireOpenTutorialListener();
					}
					break;
				}
			}
			else
			{
				SwitchButtons[i].GetComponent<tk2dSprite>().SetSprite("ui_btn_bg_a");
				SwitchButtons[i].transform.GetChild(0).gameObject.GetComponent<tk2dSprite>().SetSprite(IconNames[i][0]);
				if (i < TabContents.Length)
				{
					TabContents[i].transform.localPosition = new Vector3(3f, 2.9f, 0f);
				}
			}
		}
	}

	/// <summary>
	/// A locked skill (PlayerSkinUnlock 0) opens the upgrade dialog and returns. An unlocked,
	/// inactive skill starts if its cooldown is 0, or else offers the reset dialog. While the skill
	/// is active, a click does nothing.
	/// </summary>
	public void OnClickSkill(tk2dUIItem uiitem)
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_click_btn);
		int index = uiitem.gameObject.GetComponent<Index>().index;
		if (PlayerProperties.PlayerSkinUnlock[index] == 0)
		{
			UI_Message.GetComponent<DialogController>().IndexDialog = GameVariables.DialogMessage;
			UI_Message.GetComponent<DialogController>().strMessage = "You want to Upgrade Your Skill?";
			UI_Message.SetActive(true);
			return;
		}
		// Cooldown seconds are 600, 600, 1800, 1800, 3600 and 3600 for indices 0 to 5. The
		// per-second countdown starts only when the display tween completes and calls SkinN_End.
		// An index above 5 that passes the unlock check matches no case.
		switch (index)
		{
		case 0:
			if (PlayerProperties.PlayerSkinTime[0] == 0 && !PlayerScript.SkillActive[0])
			{
				// Cancelling any leftover tick chain first stops two chains from decrementing the
				// same cooldown.
				CancelInvoke("Skin1_Invoke");
				PlayerProperties.PlayerSkinTime[0] = 600;
				StartCoroutine(PlayerScript.Skin_1());
				UI_SkinLoad[0].SetActive(true);
				UI_SkinLoad[0].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = new Color(0f, 255f, 0f, 255f);
				// Skill 0's tween lasts 2 seconds, and Skin1_Begin writes "00:" + value + "0", so
				// 1.4 gives "00:10".
				DOTween.To(Skin1_Begin, 2f, 0f, 2f).SetEase(Ease.Linear).OnComplete(Skin1_End);
			}
			else if (!PlayerScript.SkillActive[0])
			{
				// WindowsNotEnough gets the skill index, and the cost appears only in the message
				// text.
				UI_NotEnough.GetComponent<WindowsNotEnough>().IndexSkill = 0;
				UI_NotEnough.GetComponent<WindowsNotEnough>().strMess = "Reset all skills with 10 <sprite=" + GameVariables.Sticker[30] + "> Do you want continue?";
				UI_NotEnough.SetActive(true);
			}
			break;
		case 1:
			if (PlayerProperties.PlayerSkinTime[1] == 0 && !PlayerScript.SkillActive[1])
			{
				CancelInvoke("Skin2_Invoke");
				PlayerProperties.PlayerSkinTime[1] = 600;
				StartCoroutine(PlayerScript.Skin_2());
				UI_SkinLoad[1].SetActive(true);
				UI_SkinLoad[1].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = new Color(0f, 255f, 0f, 255f);
				// The other skills' tweens run 30 seconds and display through FormatTime2, so 29.6
				// shows as 29 seconds.
				DOTween.To(Skin2_Begin, 30f, 0f, 30f).SetEase(Ease.Linear).OnComplete(Skin2_End);
			}
			else if (!PlayerScript.SkillActive[1])
			{
				UI_NotEnough.GetComponent<WindowsNotEnough>().IndexSkill = 1;
				UI_NotEnough.GetComponent<WindowsNotEnough>().strMess = "Reset all skills with 30 <sprite=" + GameVariables.Sticker[30] + "> Do you want continue?";
				UI_NotEnough.SetActive(true);
			}
			break;
		case 2:
			if (PlayerProperties.PlayerSkinTime[2] == 0 && !PlayerScript.SkillActive[2])
			{
				CancelInvoke("Skin3_Invoke");
				PlayerProperties.PlayerSkinTime[2] = 1800;
				StartCoroutine(PlayerScript.Skin_3());
				UI_SkinLoad[2].SetActive(true);
				UI_SkinLoad[2].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = new Color(0f, 255f, 0f, 255f);
				DOTween.To(Skin3_Begin, 30f, 0f, 30f).SetEase(Ease.Linear).OnComplete(Skin3_End);
			}
			else if (!PlayerScript.SkillActive[2])
			{
				UI_NotEnough.GetComponent<WindowsNotEnough>().IndexSkill = 2;
				UI_NotEnough.GetComponent<WindowsNotEnough>().strMess = "Reset all skills with 20 <sprite=" + GameVariables.Sticker[30] + "> Do you want continue?";
				UI_NotEnough.SetActive(true);
			}
			break;
		case 3:
			if (PlayerProperties.PlayerSkinTime[3] == 0 && !PlayerScript.SkillActive[3])
			{
				CancelInvoke("Skin4_Invoke");
				PlayerProperties.PlayerSkinTime[3] = 1800;
				StartCoroutine(PlayerScript.Skin_4());
				UI_SkinLoad[3].SetActive(true);
				UI_SkinLoad[3].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = new Color(0f, 255f, 0f, 255f);
				DOTween.To(Skin4_Begin, 30f, 0f, 30f).SetEase(Ease.Linear).OnComplete(Skin4_End);
			}
			else if (!PlayerScript.SkillActive[3])
			{
				UI_NotEnough.GetComponent<WindowsNotEnough>().IndexSkill = 3;
				UI_NotEnough.GetComponent<WindowsNotEnough>().strMess = "Reset all skills with 20 <sprite=" + GameVariables.Sticker[30] + "> Do you want continue?";
				UI_NotEnough.SetActive(true);
			}
			break;
		case 4:
			if (PlayerProperties.PlayerSkinTime[4] == 0 && !PlayerScript.SkillActive[4])
			{
				CancelInvoke("Skin5_Invoke");
				PlayerProperties.PlayerSkinTime[4] = 3600;
				StartCoroutine(PlayerScript.Skin_5());
				UI_SkinLoad[4].SetActive(true);
				UI_SkinLoad[4].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = new Color(0f, 255f, 0f, 255f);
				DOTween.To(Skin5_Begin, 30f, 0f, 30f).SetEase(Ease.Linear).OnComplete(Skin5_End);
			}
			else if (!PlayerScript.SkillActive[4])
			{
				UI_NotEnough.GetComponent<WindowsNotEnough>().IndexSkill = 4;
				UI_NotEnough.GetComponent<WindowsNotEnough>().strMess = "Reset all skills with 20 <sprite=" + GameVariables.Sticker[30] + "> Do you want continue?";
				UI_NotEnough.SetActive(true);
			}
			break;
		case 5:
			if (PlayerProperties.PlayerSkinTime[5] == 0 && !PlayerScript.SkillActive[5])
			{
				CancelInvoke("Skin6_Invoke");
				PlayerProperties.PlayerSkinTime[5] = 3600;
				StartCoroutine(PlayerScript.Skin_6());
				UI_SkinLoad[5].SetActive(true);
				UI_SkinLoad[5].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = new Color(0f, 255f, 0f, 255f);
				DOTween.To(Skin6_Begin, 30f, 0f, 30f).SetEase(Ease.Linear).OnComplete(Skin6_End);
			}
			else if (!PlayerScript.SkillActive[5])
			{
				UI_NotEnough.GetComponent<WindowsNotEnough>().IndexSkill = 5;
				UI_NotEnough.GetComponent<WindowsNotEnough>().strMess = "Reset all skills with 20 <sprite=" + GameVariables.Sticker[30] + "> Do you want continue?";
				UI_NotEnough.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Only hides lock overlays for unlocked skills. Nothing here shows them again.
	/// </summary>
	public void SkinUnlock()
	{
		for (int i = 0; i < PlayerProperties.PlayerSkinUnlock.Length; i++)
		{
			if (PlayerProperties.PlayerSkinUnlock[i] != 0)
			{
				UI_SkinLock[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// A skill with saved cooldown left goes straight to SkinN_End, resuming the per-second
	/// countdown without the tween.
	/// </summary>
	private void SkinLoading()
	{
		if (PlayerProperties.PlayerSkinTime[0] > 0)
		{
			Skin1_End();
		}
		if (PlayerProperties.PlayerSkinTime[1] > 0)
		{
			Skin2_End();
		}
		if (PlayerProperties.PlayerSkinTime[2] > 0)
		{
			Skin3_End();
		}
		if (PlayerProperties.PlayerSkinTime[3] > 0)
		{
			Skin4_End();
		}
		if (PlayerProperties.PlayerSkinTime[4] > 0)
		{
			Skin5_End();
		}
		if (PlayerProperties.PlayerSkinTime[5] > 0)
		{
			Skin6_End();
		}
	}

	private void Skin1_Begin(float floatParams)
	{
		UI_SkinLoad[0].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = "00:" + (int)floatParams + "0";
	}

	/// <summary>
	/// Reached from the tween's OnComplete or from SkinLoading. It turns the text white and
	/// schedules the first tick with zero delay.
	/// </summary>
	private void Skin1_End()
	{
		UI_SkinLoad[0].SetActive(true);
		UI_SkinLoad[0].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = Color.white;
		Invoke("Skin1_Invoke", 0f);
	}

	/// <summary>
	/// Each tick decrements the saved seconds, shows the rest, and reschedules itself after 1
	/// second. When it finds 0, it hides the overlay. Starting at 1, one tick shows 0 and the next
	/// hides the overlay.
	/// </summary>
	private void Skin1_Invoke()
	{
		if (PlayerProperties.PlayerSkinTime[0] > 0)
		{
			PlayerProperties.PlayerSkinTime[0]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(PlayerProperties.PlayerSkinTime[0]);
			UI_SkinLoad[0].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(timeSpan);
			Invoke("Skin1_Invoke", 1f);
		}
		else
		{
			UI_SkinLoad[0].SetActive(false);
			CancelInvoke("Skin1_Invoke");
		}
	}

	private void Skin2_Begin(float floatParams)
	{
		UI_SkinLoad[1].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(TimeSpan.FromSeconds((int)floatParams));
	}

	/// <summary>
	/// Slot 1 version of Skin1_End, and Skin3 to Skin6 repeat the same pattern for slots 2 to 5.
	/// </summary>
	private void Skin2_End()
	{
		UI_SkinLoad[1].SetActive(true);
		UI_SkinLoad[1].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = Color.white;
		Invoke("Skin2_Invoke", 0f);
	}

	/// <summary>
	/// Same tick chain as Skin1_Invoke, reading and writing PlayerSkinTime[1].
	/// </summary>
	private void Skin2_Invoke()
	{
		if (PlayerProperties.PlayerSkinTime[1] > 0)
		{
			PlayerProperties.PlayerSkinTime[1]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(PlayerProperties.PlayerSkinTime[1]);
			UI_SkinLoad[1].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(timeSpan);
			Invoke("Skin2_Invoke", 1f);
		}
		else
		{
			UI_SkinLoad[1].SetActive(false);
			CancelInvoke("Skin2_Invoke");
		}
	}

	private void Skin3_Begin(float floatParams)
	{
		UI_SkinLoad[2].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(TimeSpan.FromSeconds((int)floatParams));
	}

	private void Skin3_End()
	{
		UI_SkinLoad[2].SetActive(true);
		UI_SkinLoad[2].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = Color.white;
		Invoke("Skin3_Invoke", 0f);
	}

	private void Skin3_Invoke()
	{
		if (PlayerProperties.PlayerSkinTime[2] > 0)
		{
			PlayerProperties.PlayerSkinTime[2]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(PlayerProperties.PlayerSkinTime[2]);
			UI_SkinLoad[2].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(timeSpan);
			Invoke("Skin3_Invoke", 1f);
		}
		else
		{
			UI_SkinLoad[2].SetActive(false);
			CancelInvoke("Skin3_Invoke");
		}
	}

	private void Skin4_Begin(float floatParams)
	{
		UI_SkinLoad[3].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(TimeSpan.FromSeconds((int)floatParams));
	}

	private void Skin4_End()
	{
		UI_SkinLoad[3].SetActive(true);
		UI_SkinLoad[3].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = Color.white;
		Invoke("Skin4_Invoke", 0f);
	}

	private void Skin4_Invoke()
	{
		if (PlayerProperties.PlayerSkinTime[3] > 0)
		{
			PlayerProperties.PlayerSkinTime[3]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(PlayerProperties.PlayerSkinTime[3]);
			UI_SkinLoad[3].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(timeSpan);
			Invoke("Skin4_Invoke", 1f);
		}
		else
		{
			UI_SkinLoad[3].SetActive(false);
			CancelInvoke("Skin4_Invoke");
		}
	}

	private void Skin5_Begin(float floatParams)
	{
		UI_SkinLoad[4].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(TimeSpan.FromSeconds((int)floatParams));
	}

	private void Skin5_End()
	{
		UI_SkinLoad[4].SetActive(true);
		UI_SkinLoad[4].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = Color.white;
		Invoke("Skin5_Invoke", 0f);
	}

	private void Skin5_Invoke()
	{
		if (PlayerProperties.PlayerSkinTime[4] > 0)
		{
			PlayerProperties.PlayerSkinTime[4]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(PlayerProperties.PlayerSkinTime[4]);
			UI_SkinLoad[4].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(timeSpan);
			Invoke("Skin5_Invoke", 1f);
		}
		else
		{
			UI_SkinLoad[4].SetActive(false);
			CancelInvoke("Skin5_Invoke");
		}
	}

	private void Skin6_Begin(float floatParams)
	{
		UI_SkinLoad[5].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(TimeSpan.FromSeconds((int)floatParams));
	}

	private void Skin6_End()
	{
		UI_SkinLoad[5].SetActive(true);
		UI_SkinLoad[5].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().color = Color.white;
		Invoke("Skin6_Invoke", 0f);
	}

	private void Skin6_Invoke()
	{
		if (PlayerProperties.PlayerSkinTime[5] > 0)
		{
			PlayerProperties.PlayerSkinTime[5]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(PlayerProperties.PlayerSkinTime[5]);
			UI_SkinLoad[5].transform.GetChild(0).gameObject.GetComponent<TextMeshPro>().text = Util.FormatTime2(timeSpan);
			Invoke("Skin6_Invoke", 1f);
		}
		else
		{
			UI_SkinLoad[5].SetActive(false);
			CancelInvoke("Skin6_Invoke");
		}
	}

	/// <summary>
	/// Ticks the AutoTime slot chosen by indexStatic, which must be set first, as Start does. At 0
	/// it resets AutoRewardGold to 1, notifies WindowsAutotap, clears auto mode and hides the
	/// label.
	/// </summary>
	public void Auto_Invoke()
	{
		if (GameVariables.AutoTime[GameVariables.indexStatic] > 0)
		{
			GameVariables.AutoTime[GameVariables.indexStatic]--;
			TimeSpan timeSpan = TimeSpan.FromSeconds(GameVariables.AutoTime[GameVariables.indexStatic]);
			UI_AutoTime.text = Util.FormatTime(timeSpan);
			Invoke("Auto_Invoke", 1f);
			return;
		}
		GameVariables.AutoRewardGold = 1f;
		_windowsAutoTap.AutoTapComplete();
		PlayerProperties.isAuto = false;
		UI_AutoTime.gameObject.SetActive(false);
		CancelInvoke("Auto_Invoke");
	}

	public void Auto_Cancel()
	{
		// Stops ticking only. The remaining seconds stay in AutoTime, and isAuto is left
		// unchanged.
		CancelInvoke("Auto_Invoke");
	}

	public void SetUITextUnlockWithBoss()
	{
		// For example, MaxBossUnlockHero 10 with 7 kills counted shows "Kill 3 Boss to unlock".
		UI_TextNotice.text = "Kill <#ff7000ff>" + (GameVariables.MaxBossUnlockHero - GameVariables.IntCountBossKilledUnlockHero) + "</color> Boss to unlock";
	}

	public void SetUIIconUnlockWithBoss()
	{
		// Start calls this only while UnlockIndex is below 15, because the index goes straight
		// into HeroName.
		UI_IconHero.SetSprite(HeroProperties.HeroName[GameVariables.UnlockIndex]);
	}

	public void DisableUnlockWithBoss()
	{
		// Hides the icon's parent object, not just the icon.
		UI_IconHero.gameObject.transform.parent.gameObject.SetActive(false);
	}

	private double GetPlayerDamage()
	{
		// A plain product, so 100 × 1.5 × 2 gives 300.
		return PlayerProperties.PlayerDamage * PlayerProperties.PlayerDamagePercent * PlayerProperties.PlayerSkinPercentage[4];
	}

	/// <summary>
	/// Sums base HeroDamage, without GetDamageOfHero's multipliers, over unlocked heroes. It
	/// divides by 5 and scales by PlayerDamagePercentDPS, and the loop is skipped when the percent
	/// is 0 or less. For example, heroes at 200 and 300 with 0.1 give 500 / 5 × 0.1 = 10.
	/// </summary>
	private double GetDamagePercentDPS()
	{
		double result = 0.0;
		if (PlayerProperties.PlayerDamagePercentDPS > 0f)
		{
			for (int i = 0; i < HeroProperties.HeroUnlock.Length; i++)
			{
				if (HeroProperties.HeroUnlock[i] != 0)
				{
					result += HeroProperties.HeroDamage[i];
				}
			}
		}
		return result / 5.0 * PlayerProperties.PlayerDamagePercentDPS;
	}

	/// <summary>
	/// Sums GetDamageOfHero over unlocked heroes and divides by 5, so two heroes at 220 and 280
	/// give 100.
	/// </summary>
	private double GetDPS()
	{
		double result = 0.0;
		for (int i = 0; i < HeroProperties.HeroUnlock.Length; i++)
		{
			if (HeroProperties.HeroUnlock[i] != 0)
			{
				result += GetDamageOfHero(i);
			}
		}
		return result / 5.0;
	}

	private double GetDamageOfHero(int heroID)
	{
		// The multiplier is damage percent + army-rank bonus + half the item count. For example,
		// 100 × (1 + 0.2 + 2 × 50 / 100) = 220.
		return HeroProperties.HeroDamage[heroID] * (HeroProperties.HeroDamagePercent[heroID] + HeroProperties.HeroArmyRankDamage[heroID] + HeroProperties.HeroItem[heroID] * 50 / 100f);
	}

	/// <summary>
	/// Acts only when ads are not removed and an interstitial is available. The panel slides to x =
	/// 0.3 over 0.5 seconds, and the countdown starts only after the slide ends. The countdown is
	/// stored in coroutineAd for pause handling.
	/// </summary>
	public void AdWarning()
	{
		if (GameVariables.m_RemoveAds != 1 && HZInterstitialAd.IsAvailable())
		{
			UI_TxtAdCD.text = "ADS 5";
			UI_AdWarning.transform.DOLocalMoveX(0.3f, 0.5f).SetEase(Ease.Linear).OnComplete(delegate
			{
				coroutineAd = StartCoroutine(CD_ADS(5f));
			});
		}
	}

	/// <summary>
	/// With time 5 the loop shows ADS 5 to ADS 1 a second apart. Then the panel slides back to x =
	/// -2.5 and AdmobScript.ShowFull runs.
	/// </summary>
	private IEnumerator CD_ADS(float time)
	{
		float second = time;
		while (second > 0f)
		{
			UI_TxtAdCD.text = "ADS " + second;
			second -= 1f;
			yield return new WaitForSeconds(1f);
		}
		UI_AdWarning.transform.DOLocalMoveX(-2.5f, 0.5f).SetEase(Ease.Linear);
		AdmobScript.ShowFull();
		StopCoroutine(coroutineAd);
	}
}
