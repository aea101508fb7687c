/*
 * Offers two jewel-priced draws: 30 jewels for one random reward shown in a WindowsUI30 popup, and
 * 500 jewels to open the UI50 window. When the player lacks jewels, the window hides at once and
 * the shared dialog asks to buy more.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class WindowsEggBeater : MonoBehaviour
{
	private void OnEnable()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_open_windows);
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3f);
	}

	public void OnClickClose()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_close_windows);
		Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
	}

	private void OnCompleteZoomOut()
	{
		gameObject.SetActive(false);
		Content.transform.localScale = Vector3.one;
	}

	public void OnClick30()
	{
		if (GameVariables.Jewel >= 30.0)
		{
			GameVariables.Jewel -= 30.0;
			GameObject popup = null;
			// Int Random.Range excludes 3, so the type is 0, 1 or 2 with equal odds; each branch
			// sets the popup's Type, item name and an amount drawn from its table.
			int rewardType = UnityEngine.Random.Range(0, 3);
			if (rewardType != 0)
			{
				if (rewardType != 1)
				{
					if (rewardType == 2)
					{
						// Hero ids run 0 to 9, so HeroProperties.HeroName needs at least ten
						// entries.
						int heroId = UnityEngine.Random.Range(0, 10);
						popup = Instantiate(UI30);
						popup.GetComponent<WindowsUI30>().Type = 2;
						popup.GetComponent<WindowsUI30>().HeroID = heroId;
						popup.GetComponent<WindowsUI30>().NameItem = HeroProperties.HeroName[heroId];
						popup.GetComponent<WindowsUI30>().NumberItem = NhanVat[UnityEngine.Random.Range(0, NhanVat.Length)];
					}
				}
				else
				{
					popup = Instantiate(UI30);
					popup.GetComponent<WindowsUI30>().Type = 1;
					popup.GetComponent<WindowsUI30>().NameItem = "ui_get_item_diamond";
					popup.GetComponent<WindowsUI30>().NumberItem = NgocTim[UnityEngine.Random.Range(0, NgocTim.Length)];
				}
			}
			else
			{
				popup = Instantiate(UI30);
				popup.GetComponent<WindowsUI30>().Type = 0;
				popup.GetComponent<WindowsUI30>().NameItem = "ui_get_item_jinghua";
				popup.GetComponent<WindowsUI30>().NumberItem = NgocXanh[UnityEngine.Random.Range(0, NgocXanh.Length)];
			}
			// Closes with the zoom-out animation, unlike the 500 path, which hides at once.
			OnClickClose();
		}
		else
		{
			gameObject.SetActive(false);
			UI_Dialog.GetComponent<DialogController>().IndexDialog = GameVariables.DialogNotEnough;
			UI_Dialog.GetComponent<DialogController>().strMessage = "Not enough diamond. Are you buy more diamond?";
			UI_Dialog.SetActive(true);
		}
	}

	public void OnClick500()
	{
		if (GameVariables.Jewel >= 500.0)
		{
			GameVariables.Jewel -= 500.0;
			Instantiate(UI50);
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(false);
			UI_Dialog.GetComponent<DialogController>().IndexDialog = GameVariables.DialogNotEnough;
			UI_Dialog.GetComponent<DialogController>().strMessage = "Not enough diamond. Are you buy more diamond?";
			UI_Dialog.SetActive(true);
		}
	}

	public GameObject Content;

	public GameObject UI30;

	public GameObject UI50;

	public GameObject UI_Dialog;

	/// <summary>
	/// Amounts per reward: type 0 gives 1, 3 or 5, type 1 gives 10 or 50 from NgocTim, and type 2
	/// gives 1 or 3 from NhanVat.
	/// </summary>
	private int[] NgocXanh = new int[]
	{
		1,
		3,
		5
	};

	private int[] NgocTim = new int[]
	{
		10,
		50
	};

	private int[] NhanVat = new int[]
	{
		1,
		3
	};
}
