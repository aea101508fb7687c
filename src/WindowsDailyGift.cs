using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Weekday gift window, claimable once per calendar day.
/// </summary>
public class WindowsDailyGift : MonoBehaviour
{
	private void Awake()
	{
	}

	private void OnEnable()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_open_windows);
		// Only the day of the month is saved, so a claim is offered again whenever that number
		// changes, including the same date in a later month.
		if (!PlayerPrefs.HasKey("day") || PlayerPrefsX.GetInt("day") != DateTime.Now.Day)
		{
			this.AcceptUp.SetSprite("ui_btn_upgrade_star_normal");
			this.AcceptDown.SetSprite("ui_btn_upgrade_star_activity");
			this.BtnAccept.GetComponent<BoxCollider>().enabled = true;
			this.Notifi_DailyGift.SetActive(true);
		}
		else
		{
			this.Notifi_DailyGift.SetActive(false);
			this.AcceptUp.SetSprite("ui_btn_upgrade_star_disable");
			this.AcceptDown.SetSprite("ui_btn_upgrade_star_disable");
			this.BtnAccept.GetComponent<BoxCollider>().enabled = false;
		}
		// The light position and gift text come from the current weekday, so SetPositionGiftLight
		// must run before the text is built.
		this.Content.transform.DOScale(Vector3.zero, 0.25f).From<Tweener>().SetEase(Ease.OutBack, 3f);
		GameVariables.DayOfWeek = DateTime.Now.DayOfWeek.ToString();
		this.SetPositionGiftLight();
		this.txt.text = "Today: <#ffff00ff>" + GameVariables.DayOfWeek + "</color>\nReward: " + this.gift;
	}

	private void SetPositionGiftLight()
	{
		string dayOfWeek = GameVariables.DayOfWeek;
		// schedule must hold seven entries ordered Monday to Sunday; the strings are English
		// DayOfWeek names.
		switch (dayOfWeek)
		{
		case "Monday":
			this.GiftLight.transform.localPosition = this.schedule[0].transform.localPosition;
			this.gift = "<#ffff00ff>Diamond x50</color>";
			break;
		case "Tuesday":
			this.GiftLight.transform.localPosition = this.schedule[1].transform.localPosition;
			this.gift = "<#00ffffff>Crystal x10</color>";
			break;
		case "Wednesday":
			this.GiftLight.transform.localPosition = this.schedule[2].transform.localPosition;
			this.gift = "<#00ffffff>Diamond x100</color>";
			break;
		case "Thursday":
			this.GiftLight.transform.localPosition = this.schedule[3].transform.localPosition;
			this.gift = "<#00ffffff>Heroes Soul x5</color>";
			break;
		case "Friday":
			this.GiftLight.transform.localPosition = this.schedule[4].transform.localPosition;
			this.gift = "<#00ffffff>Crystal x20</color>";
			break;
		case "Saturday":
			this.GiftLight.transform.localPosition = this.schedule[5].transform.localPosition;
			this.gift = "<#00ffffff>Diamond x200</color>";
			break;
		case "Sunday":
			this.GiftLight.transform.localPosition = this.schedule[6].transform.localPosition;
			this.gift = "<#00ffffff>Heroes Soul x5</color>";
			break;
		}
	}

	public void OnClickClose()
	{
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_close_windows);
		this.Content.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(new TweenCallback(this.OnCompleteZoomOut));
	}

	private void OnCompleteZoomOut()
	{
		base.gameObject.SetActive(false);
		this.Content.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Uses the weekday stored by OnEnable, so a claim after midnight still pays the gift that was
	/// shown.
	/// </summary>
	public void OnClickAccept()
	{
		string dayOfWeek = GameVariables.DayOfWeek;
		switch (dayOfWeek)
		{
		case "Monday":
			this.SpawnJewel(50);
			break;
		case "Tuesday":
			this.SpawnCrystal(10);
			break;
		case "Wednesday":
			this.SpawnJewel(100);
			break;
		case "Thursday":
			this.SpawnHeroSoul(5);
			break;
		case "Friday":
			this.SpawnCrystal(20);
			break;
		case "Saturday":
			this.SpawnJewel(200);
			break;
		case "Sunday":
			this.SpawnHeroSoul(5);
			break;
		}
		this.AcceptUp.SetSprite("ui_btn_upgrade_star_disable");
		this.AcceptDown.SetSprite("ui_btn_upgrade_star_disable");
		this.BtnAccept.GetComponent<BoxCollider>().enabled = false;
		// Saving the day after the payout disables further claims until the day number changes.
		PlayerPrefsX.SetInt("day", DateTime.Now.Day);
	}

	private void SpawnJewel(int total)
	{
		// Always 10 pickups; totals should be multiples of 10 or the remainder is lost.
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.Jewel);
			gameObject.transform.position = Vector3.zero;
			gameObject.transform.rotation = Quaternion.identity;
			gameObject.GetComponent<Coin>().id = 0;
			gameObject.GetComponent<Coin>().TransTarget = this._gamecontroller._TransTarget;
			gameObject.GetComponent<Coin>().JewelNumber = total / 10;
		}
	}

	private void SpawnCrystal(int total)
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.Crystal);
			gameObject.transform.position = Vector3.zero;
			gameObject.transform.rotation = Quaternion.identity;
			gameObject.GetComponent<Coin>().id = 2;
			gameObject.GetComponent<Coin>().TransTarget = this._gamecontroller._TransTarget;
			gameObject.GetComponent<Coin>().DiamondNumber = total / 10;
		}
	}

	/// <summary>
	/// The total argument is not read: five souls of 1 each are spawned for one random hero.
	/// </summary>
	private void SpawnHeroSoul(int total)
	{
		// The int overload of Random.Range excludes the upper bound, so any index into Souls is
		// valid.
		int soulIndex = UnityEngine.Random.Range(0, this._gamecontroller.Souls.Length);
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._gamecontroller.Souls[soulIndex]);
			gameObject.transform.position = Vector3.zero;
			gameObject.transform.rotation = Quaternion.identity;
			gameObject.GetComponent<Soul>().ID = soulIndex;
			gameObject.GetComponent<Soul>().Number = 1;
			gameObject.GetComponent<Soul>().Target = this._gamecontroller.TransformEnemy;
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
