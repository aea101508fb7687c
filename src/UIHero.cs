/*
 * Shows one row of the hero list for the hero at heroID, reading and writing the static
 * HeroProperties arrays at that index. A locked hero (HeroUnlock 0) shows a soul count out of 10
 * and a boss-kill hint; a click spends 10 souls, unlocks it and raises it to level 1. An unlocked
 * hero shows damage and next-level gain; a click spends 1 diamond plus HeroPrice gold for one
 * level, up to 999. Skill icons sit in a row, one per LevelUnlock threshold, and reaching a
 * threshold applies that skill's bonus and adds the next icon. Update repaints prices and
 * notifications every frame; event listeners repaint the rank frame and stars.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIHero : MonoBehaviour
{
	private UIController _uicontroller;
	public GameObject UI_HeroSkillPanel;
	public int heroID;
	public string Name;
	public string SoulName;
	public GameObject HeroBuffLevel;
	public GameObject UI_Skill_Container;
	public GameObject UI_Skill_Prefab;
	public tk2dSprite[] UI_Icon_Star;
	public GameObject UI_Remind;
	public tk2dSprite HeroIcon;
	public TMPro.TextMeshPro TxtHeroName;
	public TMPro.TextMeshPro TxtHeroDamage;
	public TMPro.TextMeshPro TxtHeroNext;
	public TMPro.TextMeshPro TxtHeroDiamondPrice;
	public TMPro.TextMeshPro TxtHeroGoldPrice;
	public tk2dSprite BtnUpgradeUp;
	public tk2dSprite BtnUpgradeDown;
	public tk2dSprite HeroSoulIcon;
	public tk2dSprite HeroGoldIcon;
	public GameObject Notifi_0, Notifi_1;

	/// <summary>
	/// Damage gained by the next level; set in UpgradeHero and shown by Update.
	/// </summary>
	private double Next;
	/// <summary>
	/// Indexed by heroID in the locked hint text, so it has one entry for each of ids 0–29.
	/// </summary>
	private readonly int[] KillBoss = {1, 4, 9, 16, 25, 36, 49, 64, 81, 100, 121, 144, 165, 188, 209, 230, 251, 272, 293, 314, 335, 356, 377, 398, 419, 440, 461, 482, 503, 524};
	/// <summary>
	/// Skill icons in the order they were added, so entry i belongs to LevelUnlock[i].
	/// </summary>
	private List<GameObject> UI_Skill_List = new List<GameObject> ();
	/// <summary>
	/// Level thresholds in ascending order; icon i is labelled "LV " + LevelUnlock[i] and uses
	/// sprite suffix i + 1.
	/// </summary>
	private readonly int[] LevelUnlock = {10, 25, 50, 100, 200, 400, 800, 999};

	void Start ()
	{
		_uicontroller = GameObject.FindGameObjectWithTag ("_UIController").GetComponent<UIController> ();
		Init ();
	}

	private void Init ()
	{
		// Army rank starts at 1, so rank - 1 indexes the colour and frame tables.
		TxtHeroName.color = Util.Color_Code [HeroProperties.HeroArmyRank [heroID] - 1];
		HeroIcon.SetSprite (HeroProperties.IconFrame [HeroProperties.HeroArmyRank [heroID] - 1]);

		// A positive star count lights that many stars and a negative one lights all five, so
		// UI_Icon_Star needs at least five entries. Zero leaves the stars as they are.
		if (HeroProperties.HeroStarArmyRank [heroID] != 0) {
			if (HeroProperties.HeroStarArmyRank [heroID] > 0) {
				for (int i = 0; i < HeroProperties.HeroStarArmyRank [heroID]; i++) {
					UI_Icon_Star [i].SetSprite ("ui_icon_star_1");
				}
			} else {
				UI_Icon_Star [0].SetSprite ("ui_icon_star_1");
				UI_Icon_Star [1].SetSprite ("ui_icon_star_1");
				UI_Icon_Star [2].SetSprite ("ui_icon_star_1");
				UI_Icon_Star [3].SetSprite ("ui_icon_star_1");
				UI_Icon_Star [4].SetSprite ("ui_icon_star_1");
			}
		}

		// The first icon is always built. Icon i is added once the level reaches threshold i - 1,
		// so the next locked skill is shown too. Example: at level 30 it builds icons for 10, 25
		// and 50, then uncovers 10 and 25, and LV 50 stays covered.
		if (HeroProperties.HeroUnlock [heroID] != 0) {
			GameObject Panel = Instantiate (UI_Skill_Prefab) as GameObject;
			Panel.transform.parent = UI_Skill_Container.transform;
			// Slot x is -0.95 plus 0.24 per index.
			Panel.transform.localPosition = new Vector3 (0 - 0.95f, 0.04f, 0);
			Panel.transform.rotation = Quaternion.identity;
			Panel.GetComponent<tk2dSprite> ().SetSprite (ReturnString (heroID) + "000" + 1);
			Panel.transform.GetChild (0).GetChild (0).gameObject.GetComponent<TMPro.TextMeshPro> ().text = "LV " + LevelUnlock [0];
			UI_Skill_List.Add (Panel);

			for (int i = 1; i < LevelUnlock.Length; i++) {
				if (HeroProperties.HeroLevel [heroID] >= LevelUnlock [i - 1]) {
					GameObject PanelClone = Instantiate (UI_Skill_Prefab) as GameObject;
					PanelClone.transform.parent = UI_Skill_Container.transform;
					PanelClone.transform.localPosition = new Vector3 (0 - 0.95f + i * 0.24f, 0.04f, 0);
					PanelClone.transform.rotation = Quaternion.identity;
					PanelClone.GetComponent<tk2dSprite> ().SetSprite (ReturnString (heroID) + "000" + (i + 1));
					PanelClone.transform.GetChild (0).GetChild (0).gameObject.GetComponent<TMPro.TextMeshPro> ().text = "LV " + LevelUnlock [i];
					UI_Skill_List.Add (PanelClone);
				}
			}

			// Because the thresholds ascend, level >= LevelUnlock[i] means icon i was built above,
			// so the list index is in range.
			for (int i = 0; i < LevelUnlock.Length; i++) {
				if (HeroProperties.HeroLevel [heroID] >= LevelUnlock [i]) {
					UI_Skill_List [i].transform.GetChild (0).gameObject.SetActive (false);
				}
			}
		}
	}

	private double GetDamageOfHero ()
	{
		// Base damage times the sum of bonus factors; each item adds 0.5. Example: damage 100,
		// percent 1, rank damage 0 and 2 items give 100 × (1 + 0 + 1) = 200.
		return HeroProperties.HeroDamage [heroID] *
		(HeroProperties.HeroDamagePercent [heroID] + HeroProperties.HeroArmyRankDamage [heroID] + HeroProperties.HeroItem [heroID] * 50 / 100f);
	}

	void OnBecameVisible ()
	{
		// Recomputes the level texts and Next each time the row's renderer comes into view.
		UpgradeHero ();
	}

	void OnEnable ()
	{
		// Paired with OnDisable, so only enabled rows react to rank events.
		EventManager.HeroArmyRankListener += OnHeroArmyRankListener;
		EventManager.HeroStarArmyRankListener += OnHeroStarArmyRankListener;
	}

	void OnDisable ()
	{
		EventManager.HeroArmyRankListener -= OnHeroArmyRankListener;
		EventManager.HeroStarArmyRankListener -= OnHeroStarArmyRankListener;
	}

	void Update ()
	{
		// Locked: the upgrade button is usable only with at least 10 souls.
		if (HeroProperties.HeroUnlock [heroID] == 0) {
			TxtHeroDiamondPrice.text = HeroProperties.HeroSoul [heroID] + "/10";
			if (HeroProperties.HeroSoul [heroID] >= 10) {
				Notifi_1.SetActive (true);
				BtnUpgradeUp.SetSprite ("ui_btn_green_normal");
				BtnUpgradeDown.SetSprite ("ui_btn_green_activity");
			} else {
				Notifi_1.SetActive (false);
				BtnUpgradeUp.SetSprite ("ui_btn_disabled");
				BtnUpgradeDown.SetSprite ("ui_btn_disabled");
			}
		} else {
			TxtHeroDamage.text = "<#add8e6ff>Dmg:</color>" + " " + "<#ffa500ff>" + Util.DoubleConvert (GetDamageOfHero (), 2) + "</color>";
			TxtHeroNext.text = "<#add8e6ff>Next:</color>" + " " + "<#ffa500ff>" + "+" + Util.DoubleConvert (Next, 2) + "</color>";
			BtnUpgradeUp.SetSprite ("ui_btn_blue_normal");
			BtnUpgradeDown.SetSprite ("ui_btn_blue_activity");
			HeroSoulIcon.SetSprite ("ui_icon_jinghua");
			HeroGoldIcon.gameObject.SetActive (true);

			// Both costs must be met to level up; each cost is drawn red when short and white
			// otherwise.
			if (GameVariables.Diamond >= 1 && GameVariables.Gold >= HeroProperties.HeroPrice [heroID]) {
				Notifi_1.SetActive (true);
				TxtHeroDiamondPrice.text = "<#ffffffff>" + GameVariables.Diamond + "</color>" + "/" + "1";
				TxtHeroGoldPrice.text = "<#ffffffff>" + Util.DoubleConvert (HeroProperties.HeroPrice [heroID], 2) + "</color>";
			} else {
				Notifi_1.SetActive (false);

				if (GameVariables.Diamond < 1) {
					TxtHeroDiamondPrice.text = "<#c80000ff>" + GameVariables.Diamond + "</color>" + "/" + "1";
				} else {
					TxtHeroDiamondPrice.text = "<#ffffffff>" + GameVariables.Diamond + "</color>" + "/" + "1";
				}

				if (GameVariables.Gold < HeroProperties.HeroPrice [heroID]) {
					TxtHeroGoldPrice.text = "<#c80000ff>" + Util.DoubleConvert (HeroProperties.HeroPrice [heroID], 2) + "</color>";
				} else {
					TxtHeroGoldPrice.text = "<#ffffffff>" + Util.DoubleConvert (HeroProperties.HeroPrice [heroID], 2) + "</color>";
				}
			}

			// The souls needed are 2^(rank - 1) × (1 + stars). Example: rank 3 and 2 stars give 4
			// × 3 = 12.
			float count = Mathf.Pow (2, HeroProperties.HeroArmyRank [heroID] - 1) + HeroProperties.HeroStarArmyRank [heroID] *
			Mathf.Pow (2, HeroProperties.HeroArmyRank [heroID] - 1);
			if (HeroProperties.HeroSoul [heroID] >= count) {
				// The rank-up hint shows only below rank 6 and below 5 stars.
				if (HeroProperties.HeroArmyRank [heroID] < 6 && HeroProperties.HeroStarArmyRank [heroID] < 5) {
					Notifi_0.SetActive (true);
				} else {
					Notifi_0.SetActive (false);
				}
			} else {
				Notifi_0.SetActive (false);
			}
		}
	}

	void OnHeroArmyRankListener ()
	{
		TxtHeroName.color = Util.Color_Code [HeroProperties.HeroArmyRank [heroID] - 1];
		HeroIcon.SetSprite (HeroProperties.IconFrame [HeroProperties.HeroArmyRank [heroID] - 1]);
	}

	void OnHeroStarArmyRankListener ()
	{
		// A positive count lights only the star at that position, the earlier ones being lit
		// already. A negative count lights the fifth, and zero resets every star to the unlit
		// sprite.
		if (HeroProperties.HeroStarArmyRank [heroID] != 0) {
			if (HeroProperties.HeroStarArmyRank [heroID] > 0) {
				UI_Icon_Star [HeroProperties.HeroStarArmyRank [heroID] - 1].SetSprite ("ui_icon_star_1");
			} else {
				UI_Icon_Star [4].SetSprite ("ui_icon_star_1");
			}
		} else {
			for (int i = 0; i < UI_Icon_Star.Length; i++) {
				UI_Icon_Star [i].SetSprite ("ui_icon_star_2");
			}
		}
	}

	/// <summary>
	/// Shows the stars that were hidden while locked, builds the first skill icon and fires the
	/// unlock event.
	/// </summary>
	void Unlock ()
	{
		_uicontroller.onClickOutSlider ();
		for (int i = 0; i < UI_Icon_Star.Length; i++) {
			UI_Icon_Star [i].gameObject.SetActive (true);
		}
		Spwan_UI_Skill ();
		EventManager.FireHeroUnlockListener (heroID);
	}

	void UpgradeHero ()
	{
		// Locked layout: hint text at a smaller font, gold text moved to the origin and stars
		// hidden.
		if (HeroProperties.HeroUnlock [heroID] == 0) {
			TxtHeroName.text = Name;
			TxtHeroDamage.text = "<#add8e6ff>Dmg:</color>" + " " + "<#ffa500ff>" + 0 + "</color>";
			TxtHeroNext.text = "<#add8e6ff>Next:</color>" + " " + "<#ffa500ff>" + "+" + 0 + "</color>";
			HeroSoulIcon.SetSprite (SoulName);
			HeroGoldIcon.gameObject.SetActive (false);
			TxtHeroDiamondPrice.text = HeroProperties.HeroSoul [heroID] + "/10";
			TxtHeroGoldPrice.gameObject.transform.localPosition = Vector3.zero;
			TxtHeroGoldPrice.text = "Kill " + KillBoss [heroID] + " Boss to unlock!";
			TxtHeroGoldPrice.fontSize = 1.25f;

			for (int i = 0; i < UI_Icon_Star.Length; i++) {
				UI_Icon_Star [i].gameObject.SetActive (false);
			}
		} else {
			// Gives the damage for the current level; the factor (1 - 0.019 × heroID)^heroID
			// scales it down for higher ids. Next is its difference from the stored HeroDamage.
			double inDPS = HeroProperties.HeroBaseCost [heroID] * Math.Pow (1.075, HeroProperties.HeroLevel [heroID]) *
			(Math.Pow (1.075, HeroProperties.HeroLevel [heroID] + 1) - 1) * Math.Pow (0.904, HeroProperties.HeroLevel [heroID])
			* Math.Pow (1 - 0.019 * heroID, heroID) / 0.75;

			Next = inDPS - HeroProperties.HeroDamage [heroID];
			TxtHeroDamage.text = "<#add8e6ff>Dmg:</color>" + " " + "<#ffa500ff>" + Util.DoubleConvert (GetDamageOfHero (), 2) + "</color>";
			TxtHeroName.text = Name + " " + "<#add8e6ff>Lv.</color>" + " " + "<#ffff00ff>" + HeroProperties.HeroLevel [heroID] + "</color>";
			// Puts back the font size that the locked hint shrank to 1.25.
			TxtHeroGoldPrice.fontSize = 1.8f;
		}
	}

	public void OnClickHeroUpgrade ()
	{	
		if (HeroProperties.HeroUnlock [heroID] == 0) {
			// HeroUnlock is set before Unlock so that Spwan_UI_Skill, still seeing level 0, builds
			// the first icon. The level rises to 1 only after that.
			if (HeroProperties.HeroSoul [heroID] >= 10) {
				HeroProperties.HeroSoul [heroID] -= 10;
				HeroProperties.HeroUnlock [heroID] = 1;
				Unlock ();
				HeroProperties.HeroLevel [heroID]++;
				EventManager.FireHeroLevelUpListener (heroID);
				UpgradeHero ();
				if (GameVariables.TutorialIndex == 4) {
					EventManager.FireCloseTutorialListener ();
				}
			}
		} else {
			if (GameVariables.Diamond >= 1 && GameVariables.Gold >= HeroProperties.HeroPrice [heroID]) {

				// The tutorial step closes before the level cap is checked.
				if (GameVariables.TutorialIndex == 6) {
					EventManager.FireCloseTutorialListener ();
				}

				// At level 999 nothing is charged, but the buff effect below still plays.
				if (HeroProperties.HeroLevel [heroID] < 999) {
					GameVariables.Diamond--;
					GameVariables.Gold -= HeroProperties.HeroPrice [heroID];
					HeroProperties.HeroLevel [heroID]++;
					EventManager.FireHeroLevelUpListener (heroID);
					UpgradeHero ();
					Spwan_UI_Skill ();
				}
				// Short effect on the hero icon, destroyed after 0.5 seconds.
				GameObject temp = Instantiate (HeroBuffLevel) as GameObject;
				temp.transform.parent = HeroIcon.transform;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.rotation = Quaternion.identity;
				Destroy (temp, 0.5f);
			}
		}
	}

	public void OnClickOpenSkill ()
	{
		// heroID is assigned before the panel is activated.
		UI_HeroSkillPanel.GetComponent<WindowsHeroSkill> ().heroID = heroID;
		UI_HeroSkillPanel.SetActive (true);

		if (GameVariables.TutorialIndex == 11) {
			EventManager.FireCloseTutorialListener ();
			EventManager.FireOpenTutorialListener ();
		}
	}

	/// <summary>
	/// Called after each one-level rise. At level 0 it builds the first icon. Otherwise, when the
	/// level exactly equals a threshold, it applies that skill's bonus, uncovers every icon and
	/// adds the next icon. The exact match makes each bonus apply once. At 999, the last threshold,
	/// no icon is added, since there is no LevelUnlock[8].
	/// </summary>
	void Spwan_UI_Skill ()
	{
		if (HeroProperties.HeroUnlock [heroID] != 0) {
			if (HeroProperties.HeroLevel [heroID] == 0) {
				GameObject Panel = Instantiate (UI_Skill_Prefab) as GameObject;
				Panel.transform.parent = UI_Skill_Container.transform;
				Panel.transform.localPosition = new Vector3 (0 - 0.95f, 0.04f, 0);
				Panel.transform.rotation = Quaternion.identity;
				Panel.GetComponent<tk2dSprite> ().SetSprite (ReturnString (heroID) + "000" + 1);
				Panel.transform.GetChild (0).GetChild (0).gameObject.GetComponent<TMPro.TextMeshPro> ().text = "LV " + LevelUnlock [0];
				UI_Skill_List.Add (Panel);
			} else {
				for (int i = 1; i <= LevelUnlock.Length; i++) {
					if (HeroProperties.HeroLevel [heroID] == LevelUnlock [i - 1]) {
						IncreaseHeroUnlockSkillProperty (heroID, i - 1);

						foreach (var UI_Skill in UI_Skill_List) {
							UI_Skill.transform.GetChild (0).gameObject.SetActive (false);
						}

						if (HeroProperties.HeroLevel [heroID] < 999) {
							GameObject PanelClone = Instantiate (UI_Skill_Prefab) as GameObject;
							PanelClone.transform.parent = UI_Skill_Container.transform;
							PanelClone.transform.localPosition = new Vector3 (0 - 0.95f + i * 0.24f, 0.04f, 0);
							PanelClone.transform.rotation = Quaternion.identity;
							PanelClone.GetComponent<tk2dSprite> ().SetSprite (ReturnString (heroID) + "000" + (i + 1));
							PanelClone.transform.GetChild (0).GetChild (0).gameObject.GetComponent<TMPro.TextMeshPro> ().text = "LV " + LevelUnlock [i];
							UI_Skill_List.Add (PanelClone);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The skill vector holds x as the effect type, y as the level needed and z as the amount,
	/// divided by 100 in all cases but 10. Type 2 adds to the damage percent of every hero, not
	/// just this one.
	/// </summary>
	private void IncreaseHeroUnlockSkillProperty (int TypeOfHero, int IDSkill)
	{
		switch ((int)HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].x) {
		case 1:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				HeroProperties.HeroDamagePercent [TypeOfHero] += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 2:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				for (int j = 0; j < HeroProperties.HeroDamagePercent.Length; j++) {
					HeroProperties.HeroDamagePercent [j] += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
				}
			}
			break;
		case 3:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				PlayerProperties.PlayerDamagePercent += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 4:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				PlayerProperties.PlayerCritPercent += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 5:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				GameVariables.IncreaseGoldPercent += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 6:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				HeroProperties.HeroDamagePercentOnBoss += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 7:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				HeroProperties.HeroAttackSpeed += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 8:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				PlayerProperties.PlayerDamageCritPercent += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 9:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				GameVariables.ChestGoldPercentage += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z / 100f;
			}
			break;
		case 10:
			if (HeroProperties.HeroLevel [TypeOfHero] >= HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].y) {
				PlayerProperties.PlayerDamagePercentDPS += HeroProperties.HeroSkillProperty [TypeOfHero] [IDSkill].z;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Builds the four-character sprite prefix. Examples: heroID 4 gives "2005", 9 gives "2010", 25
	/// gives "2006" and 30 gives "2011". Callers append "000" + n, e.g. "20050001".
	/// </summary>
	private string ReturnString (int heroID)
	{
		string sprName = string.Empty;
		if (heroID + 1 < 10) {
			sprName = "200" + (heroID + 1);
		} else if (heroID + 1 > 22 && heroID + 1 < 30) {
			sprName = "200" + (heroID - 19);
		} else if (heroID + 1 > 29) {
			sprName = "20" + (heroID - 19);
		} else {
			sprName = "20" + (heroID + 1);
		}
		return sprName;
	}
}
