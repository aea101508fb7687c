/*
 * Runs a window for three paid auto-tap helpers whose remaining seconds live in
 * GameVariables.AutoTime, one slot per helper. Opening the window sets each slot's label, sprites
 * and timer from those times and PlayerProperties.isAuto, and Update keeps the timers current.
 * OnClickOpen buys a helper when none has time, pauses or resumes the one that has, or raises a
 * dialog when another slot is busy; NewAuto then switches to the slot kept in itemIndex. Buying
 * and resuming add a per-slot bonus to GameVariables.AutoRewardGold, and UIController starts or
 * cancels the auto run.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class WindowsAutotap : MonoBehaviour
{
	private void Start()
	{
		_uicontroller = GameObject.FindGameObjectWithTag("_UIController").GetComponent<UIController>();
	}

	private void Update()
	{
		// AutoTime holds seconds, and each frame rewrites all three timer texts, so AutoTime and
		// TextTime must each have at least three entries.
		TextTime[0].text = Util.FormatTime(TimeSpan.FromSeconds(GameVariables.AutoTime[0]));
		TextTime[1].text = Util.FormatTime(TimeSpan.FromSeconds(GameVariables.AutoTime[1]));
		TextTime[2].text = Util.FormatTime(TimeSpan.FromSeconds(GameVariables.AutoTime[2]));
	}

	private void OnEnable()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_open_windows);
		// A slot is in use whenever its time is nonzero, paused or not, and its label then offers
		// the opposite of the current state.
		for (int i = 0; i < GameVariables.AutoTime.Length; i++)
		{
			if (GameVariables.AutoTime[i] != 0)
			{
				if (PlayerProperties.isAuto)
				{
					TextMesh[i].text = "PAUSE";
				}
				else
				{
					TextMesh[i].text = "CONTINUE";
				}
				SpriteUp[i].SetSprite("ui_tavern_btn_free_3");
				SpriteDown[i].SetSprite("ui_tavern_btn_free_3");
				TextTime[i].gameObject.SetActive(true);
				Light.SetActive(true);
				Light.transform.localPosition = TextTime[i].transform.parent.transform.localPosition;
			}
			else
			{
				TextMesh[i].text = "OPEN";
				SpriteUp[i].SetSprite("ui_tavern_btn_free_1");
				SpriteDown[i].SetSprite("ui_tavern_btn_free_2");
				TextTime[i].gameObject.SetActive(false);
				// The light marks the one helper with time, so an empty slot hides it only when no
				// helper has time.
				Light.SetActive(Array.Exists(GameVariables.AutoTime, time => time != 0));
			}
		}
		// From() tweens from zero up to the current scale, which OnCompleteZoomOut restores to
		// one; 3 is the OutBack overshoot.
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3f);
	}

	/// <summary>
	/// Resets every slot whose time has reached zero to the OPEN look, and hides the light as soon
	/// as one such slot is found.
	/// </summary>
	public void AutoTapComplete()
	{
		for (int i = 0; i < GameVariables.AutoTime.Length; i++)
		{
			if (GameVariables.AutoTime[i] == 0)
			{
				TextMesh[i].text = "OPEN";
				SpriteUp[i].SetSprite("ui_tavern_btn_free_1");
				SpriteDown[i].SetSprite("ui_tavern_btn_free_2");
				TextTime[i].gameObject.SetActive(false);
				Light.SetActive(false);
			}
		}
	}

	public void OnClickClose()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_close_windows);
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	/// <summary>
	/// Scale returns to one after hiding, so the next opening tween has a full size to grow to.
	/// </summary>
	private void OnCompleteZoomOut()
	{
		gameObject.SetActive(false);
		Content.transform.localScale = Vector3.one;
	}

	public void OnClickOpen(tk2dUIItem uiitem)
	{
		bool anyRunning = false;
		int runningIndex = 0;
		// itemIndex is 1-based, so each table is read at itemIndex - 1; it is kept for NewAuto,
		// which acts on the slot of the latest click.
		itemIndex = uiitem.gameObject.GetComponent<Index>().index;
		// runningIndex ends as the 1-based number of the last slot with time, e.g. AutoTime {0,
		// 1200, 0} gives anyRunning true and runningIndex 2.
		for (int i = 0; i < GameVariables.AutoTime.Length; i++)
		{
			if (GameVariables.AutoTime[i] != 0)
			{
				anyRunning = true;
				runningIndex = i + 1;
			}
		}
		if (!anyRunning)
		{
			// Example: slot 2 with 800 jewels costs 500, leaving 300, and puts 3600 seconds on its
			// timer.
			if (GameVariables.Jewel >= Price[itemIndex - 1])
			{
				GameVariables.indexStatic = itemIndex - 1;
				GameVariables.Jewel -= Price[itemIndex - 1];
				GameVariables.AutoTime[itemIndex - 1] = BeginTime[itemIndex - 1];
				TextMesh[itemIndex - 1].text = "PAUSE";
				SpriteUp[itemIndex - 1].SetSprite("ui_tavern_btn_free_3");
				SpriteDown[itemIndex - 1].SetSprite("ui_tavern_btn_free_3");
				TextTime[itemIndex - 1].gameObject.SetActive(true);
				_uicontroller.UI_AutoTime.gameObject.SetActive(true);
				_uicontroller.Auto_Invoke();
				PlayerProperties.isAuto = true;
				Light.SetActive(true);
				SetLight(TextTime[itemIndex - 1].transform.parent.transform.localPosition);
				// The bonus is added to whatever AutoRewardGold holds: 0.05, 0.1 or 0.2 for slots
				// 1, 2 and 3.
				switch (itemIndex)
				{
				case 1:
					GameVariables.AutoRewardGold += 0.05f;
					break;
				case 2:
					GameVariables.AutoRewardGold += 0.1f;
					break;
				case 3:
					GameVariables.AutoRewardGold += 0.2f;
					break;
				}
			}
			else
			{
				StartCoroutine("NotEnough");
			}
		}
		else if (runningIndex == itemIndex)
		{
			if (PlayerProperties.isAuto)
			{
				// Pausing puts the reward multiplier back to 1, so resuming below yields 1.05, 1.1
				// or 1.2; AutoTime keeps its remaining seconds.
				GameVariables.AutoRewardGold = 1f;
				TextMesh[itemIndex - 1].text = "CONTINUE";
				_uicontroller.Auto_Cancel();
				PlayerProperties.isAuto = false;
				Light.SetActive(false);
			}
			else
			{
				switch (itemIndex)
				{
				case 1:
					GameVariables.AutoRewardGold += 0.05f;
					break;
				case 2:
					GameVariables.AutoRewardGold += 0.1f;
					break;
				case 3:
					GameVariables.AutoRewardGold += 0.2f;
					break;
				}
				TextMesh[itemIndex - 1].text = "PAUSE";
				_uicontroller.Auto_Invoke();
				PlayerProperties.isAuto = true;
				Light.SetActive(true);
			}
		}
		else
		{
			// A click on another slot while one has time buys nothing here; the dialog gets the
			// DialogAutoRobot index and its message before it is shown.
			UI_Dialog.GetComponent<DialogController>().IndexDialog = GameVariables.DialogAutoRobot;
			UI_Dialog.GetComponent<DialogController>().strMessage = "Other Robot is working. Do you want open this?";
			UI_Dialog.SetActive(true);
		}
	}

	/// <summary>
	/// Relies on the itemIndex left by OnClickOpen, so it must follow a click on the wanted slot;
	/// on success it clears every other slot's time and charges only the chosen price.
	/// </summary>
	public void NewAuto()
	{
		if (GameVariables.Jewel >= Price[itemIndex - 1])
		{
			GameVariables.indexStatic = itemIndex - 1;
			GameVariables.Jewel -= Price[GameVariables.indexStatic];
			for (int i = 0; i < GameVariables.AutoTime.Length; i++)
			{
				if (i != GameVariables.indexStatic)
				{
					GameVariables.AutoTime[i] = 0;
					TextMesh[i].text = "OPEN";
					SpriteUp[i].SetSprite("ui_tavern_btn_free_1");
					SpriteDown[i].SetSprite("ui_tavern_btn_free_2");
					TextTime[i].gameObject.SetActive(false);
				}
				else
				{
					GameVariables.AutoTime[i] = BeginTime[i];
					TextMesh[i].text = "PAUSE";
					SpriteUp[i].SetSprite("ui_tavern_btn_free_3");
					SpriteDown[i].SetSprite("ui_tavern_btn_free_3");
					TextTime[i].gameObject.SetActive(true);
					_uicontroller.Auto_Cancel();
					_uicontroller.Auto_Invoke();
					PlayerProperties.isAuto = true;
					Light.SetActive(true);
					SetLight(TextTime[i].transform.parent.transform.localPosition);
					// The bonus of the helper that stopped goes with it, as a pause resets it.
					GameVariables.AutoRewardGold = 1f;
					switch (GameVariables.indexStatic)
					{
					case 0:
						GameVariables.AutoRewardGold += 0.05f;
						break;
					case 1:
						GameVariables.AutoRewardGold += 0.1f;
						break;
					case 2:
						GameVariables.AutoRewardGold += 0.2f;
						break;
					}
				}
			}
		}
		else
		{
			StartCoroutine("NotEnough");
		}
	}

	/// <summary>
	/// Started by name in two places, so renaming it breaks both StartCoroutine calls; after 0.25 s
	/// the window hides and the not-enough dialog opens.
	/// </summary>
	private IEnumerator NotEnough()
	{
		yield return new WaitForSeconds(0.25f);
		gameObject.SetActive(false);
		UI_Dialog.GetComponent<DialogController>().IndexDialog = GameVariables.DialogNotEnough;
		UI_Dialog.GetComponent<DialogController>().strMessage = "Not enough diamond. Are you buy more diamond?";
		UI_Dialog.SetActive(true);
	}

	private void SetLight(Vector3 position)
	{
		Light.transform.localPosition = position;
	}

	public GameObject Content;

	public tk2dSprite[] SpriteUp;

	public tk2dSprite[] SpriteDown;

	public TextMeshPro[] TextMesh;

	public TextMeshPro[] TextTime;

	public GameObject UI_Dialog;

	private UIController _uicontroller;

	public GameObject Light;

	private int itemIndex;

	/// <summary>
	/// Run length in seconds per slot: 600, 3600 and 36000, i.e. 10 minutes, 1 hour and 10 hours.
	/// </summary>
	private int[] BeginTime = new int[]
	{
		600,
		3600,
		36000
	};

	private int[] Price = new int[]
	{
		100,
		500,
		1000
	};
}
