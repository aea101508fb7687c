/*
 * Drives the upgrade row for the player's own damage. UpgradePlayer computes the current level's
 * damage, price and next-level gain into PlayerProperties and shows them; it runs on Awake and
 * whenever the row becomes visible. Update enables the button and notification by gold every
 * frame. A click spends gold, raises the level, recomputes and starts the player's buff coroutine.
 */
using UnityEngine;
using System;

public class UIPlayer : MonoBehaviour
{
	public Player PlayerScript;
	public tk2dSprite BtnUpSprite, BtnDownSprite;
	public TMPro.TextMeshPro TxtPlayerName, TxtPlayerLevel, TxtPlayerDamage, TxtPlayerDamageIncrease, TxtPlayerPrice;
	public float priceRatio;
	public float damageRatio;
	public double damageIncrease;
	public GameObject Notifi_Player;

	void Awake ()
	{
		Init ();
	}

	void Update ()
	{
		if (GameVariables.Gold >= PlayerProperties.PlayerPrice) {
			Notifi_Player.SetActive (true);
			BtnUpSprite.SetSprite ("ui_btn_blue_normal");
			BtnDownSprite.SetSprite ("ui_btn_blue_activity");
		} else {
			Notifi_Player.SetActive (false);
			BtnUpSprite.SetSprite ("ui_btn_disabled");
			BtnDownSprite.SetSprite ("ui_btn_disabled");
		}

		TxtPlayerDamage.text = "<#add8e6ff>Damage:</color>" + " " + "<#ffa500ff>" + Util.DoubleConvert (PlayerProperties.PlayerDamage, 2) + "</color>";
	}

	void OnBecameVisible ()
	{
		UpgradePlayer ();
	}

	private void Init ()
	{
		UpgradePlayer ();
	}

	private void UpgradePlayer ()
	{
		// Example at level 10: damage 10 × 1.05^10 ≈ 16.29, price 5 × 1.159^10 ≈ 21.88, gain 11 ×
		// 1.05^11 − 16.29 ≈ 2.52.
		PlayerProperties.PlayerDamage = PlayerProperties.PlayerLevel * Math.Pow (1.05, PlayerProperties.PlayerLevel);
		PlayerProperties.PlayerPrice = 5 * Math.Pow (1.159, PlayerProperties.PlayerLevel);
		damageIncrease = (PlayerProperties.PlayerLevel + 1) * Math.Pow (1.05, PlayerProperties.PlayerLevel + 1) - PlayerProperties.PlayerDamage;

		TxtPlayerLevel.text = "<#add8e6ff>Lv.</color>" + " " + "<#ffff00ff>" + PlayerProperties.PlayerLevel + "</color>";
		TxtPlayerDamageIncrease.text = "+" + Util.DoubleConvert (damageIncrease, 1) + " " + "Dmg";
		TxtPlayerPrice.text = Util.DoubleConvert (PlayerProperties.PlayerPrice, 2);
	}

	private double GetPlayerDamage ()
	{
		// Multiplies base damage by the percent bonus and skin bonus slot 4.
		return PlayerProperties.PlayerDamage * PlayerProperties.PlayerDamagePercent * PlayerProperties.PlayerSkinPercentage [4];
	}

	private double GetDamagePercentDPS ()
	{
		double inDPS = 0;
		// Sums base damage of unlocked heroes only when the bonus is positive, then returns that
		// total / 5 × the bonus.
		if (PlayerProperties.PlayerDamagePercentDPS > 0) {
			for (int i = 0; i < HeroProperties.HeroUnlock.Length; i++) {
				if (HeroProperties.HeroUnlock [i] != 0) {
					inDPS = inDPS + HeroProperties.HeroDamage [i];
				}
			}
		}

		return inDPS / 5f * PlayerProperties.PlayerDamagePercentDPS;
	}

	void OnClickUpgradePlayer ()
	{
		if (GameVariables.Gold >= PlayerProperties.PlayerPrice) {
			// Gold is taken at the current level's price before the level rises and UpgradePlayer
			// sets the next price.
			GameVariables.Gold -= PlayerProperties.PlayerPrice;

			if (GameVariables.TutorialIndex == 2) {
				EventManager.FireCloseTutorialListener ();
			}

			PlayerProperties.PlayerLevel++;
			UpgradePlayer ();
			StartCoroutine (PlayerScript.Buff_Level ());
		}
	}
}
