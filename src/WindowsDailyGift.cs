/*
 * Shows one reward per weekday and lets the player claim it once per calendar day. Claim state
 * rests on a PlayerPrefs "day" key holding the day of the month of the last claim; OnEnable
 * compares it with today to enable or grey out the accept button. OnEnable also stores today's
 * weekday name in GameVariables.DayOfWeek, and both SetPositionGiftLight and OnClickAccept switch
 * on that value to pick the highlighted slot, the label and the reward.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class WindowsDailyGift : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_open_windows);
		// Claimable when nothing has been saved yet or the saved day of the month differs from
		// today's.
		if (!PlayerPrefs.HasKey("day") || PlayerPrefsX.GetInt("day") != DateTime.Now.Day)
		{
			AcceptUp.SetSprite("ui_btn_upgrade_star_normal");
			AcceptDown.SetSprite("ui_btn_upgrade_star_activity");
			BtnAccept.GetComponent<BoxCollider>().enabled = true;
			Notifi_DailyGift.SetActive(true);
		}
		else
		{
			Notifi_DailyGift.SetActive(false);
			AcceptUp.SetSprite("ui_btn_upgrade_star_disable");
			AcceptDown.SetSprite("ui_btn_upgrade_star_disable");
			BtnAccept.GetComponent<BoxCollider>().enabled = false;
		}
		Content.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3f);
		// DayOfWeek must be set before SetPositionGiftLight, which fills gift, and gift must be
		// set before the label below is built.
		GameVariables.DayOfWeek = DateTime.Now.DayOfWeek.ToString();
		SetPositionGiftLight();
		txt.text = "Today: <#ffff00ff>" + GameVariables.DayOfWeek + "</color>\nReward: " + gift;
	}

	private void SetPositionGiftLight()
	{
		// DayOfWeek enum names are English, so every weekday matches a case; schedule needs seven
		// entries, Monday at 0 through Sunday at 6.
		switch (GameVariables.DayOfWeek)
		{
		case "Monday":
			GiftLight.transform.localPosition = schedule[0].transform.localPosition;
			gift = "<#ffff00ff>Diamond x50</color>";
			break;
		case "Tuesday":
			GiftLight.transform.localPosition = schedule[1].transform.localPosition;
			gift = "<#00ffffff>Crystal x10</color>";
			break;
		case "Wednesday":
			GiftLight.transform.localPosition = schedule[2].transform.localPosition;
			gift = "<#00ffffff>Diamond x100</color>";
			break;
		case "Thursday":
			GiftLight.transform.localPosition = schedule[3].transform.localPosition;
			gift = "<#00ffffff>Heroes Soul x5</color>";
			break;
		case "Friday":
			GiftLight.transform.localPosition = schedule[4].transform.localPosition;
			gift = "<#00ffffff>Crystal x20</color>";
			break;
		case "Saturday":
			GiftLight.transform.localPosition = schedule[5].transform.localPosition;
			gift = "<#00ffffff>Diamond x200</color>";
			break;
		case "Sunday":
			GiftLight.transform.localPosition = schedule[6].transform.localPosition;
			gift = "<#00ffffff>Heroes Soul x5</color>";
			break;
		}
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

	public void OnClickAccept()
	{
		// Reads the weekday stored at the last OnEnable, so the reward follows the day the window
		// was opened.
		switch (GameVariables.DayOfWeek)
		{
		case "Monday":
			SpawnJewel(50);
			break;
		case "Tuesday":
			SpawnCrystal(10);
			break;
		case "Wednesday":
			SpawnJewel(100);
			break;
		case "Thursday":
			SpawnHeroSoul(5);
			break;
		case "Friday":
			SpawnCrystal(20);
			break;
		case "Saturday":
			SpawnJewel(200);
			break;
		case "Sunday":
			SpawnHeroSoul(5);
			break;
		}
		AcceptUp.SetSprite("ui_btn_upgrade_star_disable");
		AcceptDown.SetSprite("ui_btn_upgrade_star_disable");
		BtnAccept.GetComponent<BoxCollider>().enabled = false;
		// Saving today's day of the month keeps the button disabled on later openings until the
		// date changes.
		PlayerPrefsX.SetInt("day", DateTime.Now.Day);
	}

	private void SpawnJewel(int total)
	{
		// Always ten pickups: 50 gives 5 jewels each, 200 gives 20.
		for (int i = 0; i < 10; i++)
		{
			GameObject _jewel = Instantiate(Jewel);
			_jewel.transform.position = Vector3.zero;
			_jewel.transform.rotation = Quaternion.identity;
			_jewel.GetComponent<Coin>().id = 0;
			_jewel.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
			_jewel.GetComponent<Coin>().JewelNumber = total / 10;
		}
	}

	private void SpawnCrystal(int total)
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject _crystal = Instantiate(Crystal);
			_crystal.transform.position = Vector3.zero;
			_crystal.transform.rotation = Quaternion.identity;
			_crystal.GetComponent<Coin>().id = 2;
			_crystal.GetComponent<Coin>().TransTarget = _gamecontroller._TransTarget;
			// Tuesday's 10 gives 1 crystal each and Friday's 20 gives 2.
			_crystal.GetComponent<Coin>().DiamondNumber = total / 10;
		}
	}

	private void SpawnHeroSoul(int total)
	{
		// Int Random.Range excludes the upper bound, so the index is a valid slot of Souls; all
		// five souls share that type and each counts 1, whatever total is passed.
		int soulIndex = UnityEngine.Random.Range(0, _gamecontroller.Souls.Length);
		for (int i = 0; i < 5; i++)
		{
			GameObject _soul = Instantiate(_gamecontroller.Souls[soulIndex]);
			_soul.transform.position = Vector3.zero;
			_soul.transform.rotation = Quaternion.identity;
			_soul.GetComponent<Soul>().ID = soulIndex;
			_soul.GetComponent<Soul>().Number = 1;
			_soul.GetComponent<Soul>().Target = _gamecontroller.TransformEnemy;
		}
	}

	public GameController _gamecontroller;

	public GameObject Jewel;

	public GameObject Crystal;

	public GameObject Content;

	public GameObject Notifi_DailyGift;

	public TextMeshPro txt;

	public GameObject[] schedule;

	public GameObject GiftLight;

	public GameObject BtnAccept;

	public tk2dSprite AcceptUp;

	public tk2dSprite AcceptDown;

	private int Day;

	private string DayOfWeek;

	private string gift;
}
