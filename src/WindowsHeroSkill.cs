/*
 * Shows one hero's skill window and lets the player raise its star and army rank. On enable it
 * reads the hero's entries in HeroProperties by heroID and fills the item and skill icons and
 * their lock overlays. UpgradeSkill and Init then draw the level, damage, soul progress, stars and
 * skill texts. OnClickUpgrade spends souls to add stars, or jewels to raise army rank once the
 * stars are full, writes the result back to HeroProperties and GameVariables, and calls
 * UpgradeSkill to redraw. DamagePercent and PriceSoul are set only by UpgradeSkill and are read by
 * the click handlers, so UpgradeSkill has to run before any click.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class WindowsHeroSkill : MonoBehaviour {
	public GameObject UI_DialogConvert, Popup, HeroBuffLevel, StarEffect, UI_Soul, UI_Rankup;
	public tk2dSprite UI_Icon_Frame, UI_Head_Icon, UI_Item_Icon;
	public TextMeshPro UI_Txt_Item_Name, UI_Txt_Item_Amount, UI_Txt_Item_Dmg, UI_Txt_Name, UI_Txt_Level, UI_Txt_Damage;
	public tk2dSprite[] UI_Star;
	public TextMeshPro[] UI_Skill_Name, UI_Skill_Desc;
	public tk2dSprite UI_Soul_Icon;
	public tk2dClippedSprite UI_Progress;
	public TextMeshPro UI_Txt_Dmg_Percent, UI_Txt_Jewel, UI_Txt_Description, UI_Txt_PriceUpRank;
	public tk2dSprite UI_Upgrade_Up, UI_Upgrade_Down;
	public tk2dSprite[] UI_Skill_Icon;
	/// <summary>
	/// Index into every per-hero array here and in HeroProperties; it must be set before the object
	/// is enabled, because OnEnable reads it at once.
	/// </summary>
	public int heroID;
	readonly string[] HeadIcon = {"head_icon_zhousi", "head_icon_chuanzhang", "head_icon_gangbeizhu", "head_icon_quannengqishi", "head_icon_xiaoxiao", "head_icon_xiubujiang",
		"head_icon_wuyi", "head_icon_dayuren", "head_icon_bingnv", "head_icon_renma", "head_icon_fuwang", "head_icon_zhishengji",
		"head_icon_shuangtoulong", "head_icon_heiniao", "head_icon_xiaolu", "head_icon_huoqiang", "head_icon_fengxing", "head_icon_jumo",
		"head_icon_chenmo", "head_icon_huonv", "head_icon_guangfa", "head_icon_emowushi", "head_icon_siwangxianzhi", "head_icon_dianhun",
		"head_icon_baihu", "head_icon_chaoxi", "head_icon_fenghuang", "head_icon_yalong", "head_icon_yingmo", "head_icon_jiansheng",
		"head_icon_jiansheng"};

	readonly string[] HeroName = { "Zeus", "Admiral", "Rigwarl", "OmniKnight", "Tiny", "Tinker", "Furion", "Naga", "Rylai",
		"Centaur", "Axe", "Gyrocopter", "Jakiro", "Destroyer", "Enchantress", "Sniper", "Windrunner", "Troll", "Nortrom", "Lina",
		"Ezalor", "Lion", "Krobelus", "Razor", "Mirana", "Tide", "Phoenix", "Viper", "Nevermore", "Yurnero" };

	/// <summary>
	/// Frame sprites by army rank minus one, used only when a rank-up happens in OnClickUpgrade;
	/// Init takes its frame from HeroProperties.IconFrame instead.
	/// </summary>
	readonly string[] IconFrame = { "ui_icon_frame_white", "ui_icon_frame_green", "ui_icon_frame_blue","ui_icon_frame_purple", "ui_icon_frame_orange"};

	/* 10--25--50--100--200--400--800--999 */
	readonly int[] LevelUnlock = { 10, 25, 50, 100, 200, 400, 800, 999 };
	/// <summary>
	/// Rows are heroIDs and columns are skill slots; Init reads SkillName[heroID, i] for each skill
	/// property, so a hero may have at most eight skill entries.
	/// </summary>
	readonly string[,] SkillName = {

        /*   Arc Lightning        Torrent             Viscous Nasal Goo   Purification  Avalanche          Laser              Sprout              Mirror Image         Crystal Nova      Hoof Stomp            BerserkCall           Rocket BArrage           Dual Breath          Arcane Orb                  Untouchable              Shrapnel               Shackle Shot          Berserker's Rage          Curse of the Silent        Dragon Salve                Illuminate           Earth Spike                 Crypt Swarm         Plasma Filed           Starstorm               Gush               Icarus Dive        Poison Attack             Shadowraze                 Blade Fury*/
		
		{"Arc Lightning",    "Lightning Bolt",   "Static Field",     "Thundergod's Wrath",     "Arc Lightning 2",    "Lightning Bolt 2",    "Static Field 2",    "Thundergod's Wrath 2" },
		{"Torrent",          "Tidebringer",      "X Marks the Spot", "Ghost Ship",             "Torrent 2",          "Tidebringer 2",       "X Marks the Spot 2","Ghost Ship 2" },
		{"Viscous Nasal Goo","Quill Spray",      "Bristleback",      "Warpath",                "Viscous Nasal Goo 2","Quill Spray 2",       "Bristleback 2",      "Warpath 2" },
		{"Purification",     "Repel",            "Degen Aura",       "Guardian Angel",         "Purification 2",     "Repel 2",             "Degen Aura 2",       "Guardian Angel 2" },
		{"Avalanche",        "Toss",             "Craggy Exterior",  "Grow",                   "Avalanche 2",        "Toss 2",              "Craggy Exterior 2",  "Grow 2" },
		{"Laser",            "Heat Seeking Missile", "March of the Machines", "Rearm",         "Laser 2",            "Heat Seeking Missile 2","March of the Machines 2","Rearm 2" },
		{"Sprout",           "Teleportation",    "Nature's Call",    "Wrath of Nature",        "Sprout 2",           "Teleportation 2",     "Nature's Call 2",    "Wrath of Nature 2" },
		{"Mirror Image",     "Ensnare",          "Rip Tide",        "Song of the Siren",      "Mirror Image 2",     "Ensnare 2",           "Rip Tide 2",         "Song of the Siren 2" },
		{"Crystal Nova",     "Frostbite",        "Arcane Aura",      "Freezing Field",         "Crystal Nova 2",     "Frostbite 2",         "Arcane Aura 2",      "Freezing Field 2" },
		{"Hoof Stomp",       "Double Edge",      "Return",           "Stampede",               "Hoof Stomp 2",       "Double Edge 2",       "Return 2",           "Stampede 2" },
		{"Berserker's Call", "Battle Hunger",    "Counter Helix",    "Culling Blade",          "Berserker's Call 2", "Battle Hunger 2",     "Counter Helix 2",    "Culling Blade 2" },
		{"Rocket Barrage",   "Homing Missile",   "Flak Cannon",      "Call Down",              "Rocket Barrage 2",   "Homing Missile 2",    "Flak Cannon 2",      "Call Down 2" },
		{"Dual Breath",      "Ice Path",         "Liquid Fire",      "Macropyre",              "Dual Breath 2",      "Ice Path 2",          "Liquid Fire 2",      "Macropyre 2" },
		{"Arcane Orb",       "Astral Imprisonment","Essence Aura",   "Sanity's Eclipse",       "Arcane Orb 2",       "Astral Imprisonment 2","Essence Aura 2",    "Sanity's Eclipse 2" },
		{"Untouchable",      "Enchant",          "Nature's Attendants","Impetus",              "Untouchable 2",      "Enchant 2",             "Nature's Attendants 2","Impetus 2" },
		{"Shrapnel",         "Headshot",         "Take Aim",         "Assassinate",            "Shrapnel 2",         "Headshot 2",           "Take Aim 2",         "Assassinate 2" },
		{"Shackleshot",      "Powershot",        "Windrun",          "Focus Fire",             "Shackleshot 2",      "Powershot 2",          "Windrun 2",          "Focus Fire 2" },
		{"Berserker's Rage", "Whirling Axes",    "Fervor",           "Battle Trance",          "Berserker's Rage 2", "Whirling Axes 2",      "Fervor 2",           "Battle Trance 2" },
		{"Curse of the Silent","Glaives of Wisdom","Last Word",      "Global Silence",          "Curse of the Silent 2","Glaives of Wisdom 2",  "Last Word 2",        "Global Silence 2" },
		{"Dragon Slave",     "Light Strike Array","Fiery Soul",      "Laguna Blade",           "Dragon Slave 2",     "Light Strike Array 2",  "Fiery Soul 2",      "Laguna Blade 2" },
		{"Illuminate",       "Mana Leak",        "Chakra Magic",     "Spirit Form",            "Illuminate 2",       "Mana Leak 2",           "Chakra Magic 2",    "Spirit Form 2" },
		{"Earth Spike",      "Hex",              "Mana Drain",       "Finger of Death",        "Earth Spike 2",      "Hex 2",                 "Mana Drain 2",      "Finger of Death 2" },
		{"Crypt Swarm",      "Silence",          "Witchcraft",       "Exorcism",               "Crypt Swarm 2",      "Silence 2",             "Witchcraft 2",      "Exorcism 2" },
		{"Plasma Field",   "Static Link",      "Unstable Current", "Eye of the Storm",       "Plasma Field 2",   "Static Link 2",       "Unstable Current 2", "Eye of the Storm 2" },
		{"Starstorm",        "Sacred Arrow",     "Leap",             "Moonlight Shadow",       "Starstorm 2",        "Sacred Arrow 2",        "Leap 2",            "Moonlight Shadow 2" },
		{"Gush",             "Kraken Shell",     "Anchor Smash",     "Ravage",                 "Gush 2",             "Kraken Shell 2",        "Anchor Smash 2",    "Ravage 2" },
		{"Icarus Dive",       "Fire Spirits",   "Sun Ray",           "Supernova",              "Icarus Dive 2",       "Fire Spirits 2",      "Sun Ray 2",         "Supernova 2" },
		{"Poison Attack",    "Nethertoxin",      "Corrosive Skin",   "Viper Strike",           "Poison Attack 2",    "Nethertoxin 2",         "Corrosive Skin 2",  "Viper Strike 2" },
		{"Shadowraze",       "Necromastery",     "Presence of the Dark Lord", "Requiem of Souls","Shadowraze 2",       "Necromastery 2",        "Presence of the Dark Lord 2","Requiem of Souls 2" },
		{"Blade Fury",       "Healing Ward",     "Blade Dance",      "Omnislash",              "Blade Fury 2",       "Healing Ward 2",        "Blade Dance 2",     "Omnislash 2" },
	   
		};
	/// <summary>
	/// Army rank used for the damage bonus; it runs one ahead of HeroArmyRank while the star rank
	/// is -1 (fifth star bought, jewel rank-up pending) and matches it otherwise.
	/// </summary>
	int HeroArmyRankTemp = 1;
	/// <summary>
	/// Both are set by UpgradeSkill from the current rank and star state, and are read by
	/// OnClickUpgrade and UpgradeSuccess before the next UpgradeSkill call replaces them.
	/// </summary>
	private float DamagePercent, PriceSoul;

	// Use this for initialization
	void OnEnable () {
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_open_windows);
		// With star rank -1 the bonus is worked out for the coming rank, so rank 1 at star -1
		// gives a temp rank of 2.
		if(HeroProperties.HeroStarArmyRank[heroID] == -1)
			HeroArmyRankTemp = HeroProperties.HeroArmyRank[heroID]+1;
		else
			HeroArmyRankTemp = HeroProperties.HeroArmyRank[heroID];
		Popup.transform.DOScale(Vector3.zero, 0.25f).From().SetEase(Ease.OutBack, 3f);
		UI_Txt_Item_Name.text = HeroProperties.ItemName[heroID];
		// For heroID 0, ReturnString gives "2001", so the item sprite becomes "20010008".
		UI_Item_Icon.SetSprite(ReturnString(heroID)+"0008");
		UI_Txt_Item_Amount.text = "Rank: " + HeroProperties.HeroItem[heroID];
		// Each item rank adds 50%, so rank 3 shows "Dmg: +150%"; GetDamageOfHero applies the same
		// rate as 1.5.
		UI_Txt_Item_Dmg.text = "Dmg: +" + HeroProperties.HeroItem[heroID]*50 + "%";
		for(int i =0; i< UI_Skill_Icon.Length; i++){
			// Icon i gets "000" plus i+1 after the prefix, so heroID 0 starts at "20010001".
			UI_Skill_Icon[i].SetSprite(ReturnString(heroID)+"000"+(i+1));
		}
		// This loop runs over LevelUnlock's eight thresholds and indexes UI_Skill_Icon with them,
		// so the icon array needs at least eight entries. Child 0 of each icon is shown while the
		// level is below its threshold; level 60 clears the first three (10, 25, 50) and keeps
		// five shown.
		for(int i =0; i< LevelUnlock.Length; i++){
			if(HeroProperties.HeroLevel[heroID] >= LevelUnlock[i]){
				UI_Skill_Icon[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
			}else{
				UI_Skill_Icon[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		// UpgradeSkill runs first because, besides drawing, it fills DamagePercent and PriceSoul
		// for the clicks that follow; Init only reads HeroProperties.
		UpgradeSkill();
		Init();
	}

	void Init(){
		// Colors
		UI_Txt_Name.color = Util.Color_Code[HeroProperties.HeroArmyRank[heroID]-1];
		UI_Icon_Frame.SetSprite(HeroProperties.IconFrame[HeroProperties.HeroArmyRank[heroID]-1]);

		// Star rank 0 shows five empty stars and the soul panel. Ranks 1 to 5 fill that many
		// stars, and 5 also hides the upgrade button. Any negative value, the -1 rank-up state,
		// fills all five stars and swaps the soul panel for the rank-up panel.
		if(HeroProperties.HeroStarArmyRank[heroID] != 0)
		{
			if(HeroProperties.HeroStarArmyRank[heroID] > 0){
				for(int i=0; i< UI_Star.Length; i++){
					if(i < HeroProperties.HeroStarArmyRank[heroID])
						UI_Star[i].SetSprite("ui_icon_star_3");
					else
						UI_Star[i].SetSprite("ui_icon_star_4");
				}
				if(HeroProperties.HeroStarArmyRank[heroID] == 5){
					UI_Upgrade_Down.transform.parent.gameObject.SetActive(false);
				}else{
					UI_Upgrade_Down.transform.parent.gameObject.SetActive(true);
				}
				UI_Soul.SetActive(true);
				UI_Rankup.SetActive(false);
			}
			else
			{
				UI_Star[0].SetSprite("ui_icon_star_3");
				UI_Star[1].SetSprite("ui_icon_star_3");
				UI_Star[2].SetSprite("ui_icon_star_3");
				UI_Star[3].SetSprite("ui_icon_star_3");
				UI_Star[4].SetSprite("ui_icon_star_3");
				UI_Soul.SetActive(false);
				UI_Rankup.SetActive(true);
			}

		}else
		{
			UI_Soul.SetActive(true);
			UI_Upgrade_Down.transform.parent.gameObject.SetActive(true);
			UI_Rankup.SetActive(false);
			UI_Star[0].SetSprite("ui_icon_star_4");
			UI_Star[1].SetSprite("ui_icon_star_4");
			UI_Star[2].SetSprite("ui_icon_star_4");
			UI_Star[3].SetSprite("ui_icon_star_4");
			UI_Star[4].SetSprite("ui_icon_star_4");
		}

		// Each skill property is a vector: x picks the effect type and z is the percentage shown.
		// Types 5 and 6 give the same text, and a type outside 1 to 10 leaves the description
		// null.
		for(int i=0; i< HeroProperties.HeroSkillProperty[heroID].Length; i++)
		{
			string textSkill = null;
			switch((int)HeroProperties.HeroSkillProperty[heroID][i].x){
				case 1:
					textSkill = "Increase this hero's damage by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 2:
					textSkill = "Increase ALL damage by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 3: 
					textSkill = "Increase tap damage by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 4:
					textSkill = "Increase critical chance by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 5:
					textSkill = "Increase gold dropped amount by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 6:
					textSkill = "Increase gold dropped amount by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 7:
					textSkill = "Increase all damage on Boss by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 8:
					textSkill = "Increase critical damage by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 9:
					textSkill = "Increase treasure chest gold amount by " + HeroProperties.HeroSkillProperty[heroID][i].z + "%";
					break;
				case 10:
					textSkill = "Increase tap damage by " + HeroProperties.HeroSkillProperty[heroID][i].z + "% of total DPS";
					break;
			}
			UI_Skill_Name[i].text = SkillName[heroID, i];
			UI_Skill_Desc[i].text = textSkill;
		}
	}

	public void UpgradeSkill() {
		// With T as HeroArmyRankTemp and S as star rank, the bonus is 2^(T-1)*10*(S+1) +
		// 50*(2^T-2). T=1, S=0 gives 10, and T=2, S=3 gives 80+100 = 180. At S=-1 the star term
		// drops out, so T=2 gives 100. UpgradeSuccess stores this value before it is recomputed,
		// so it is the bonus the next purchase grants.
		DamagePercent = Mathf.Pow(2, HeroArmyRankTemp - 1) * 10 * (HeroProperties.HeroStarArmyRank[heroID] + 1) + 50 * (Mathf.Pow(2, HeroArmyRankTemp) - 2);
		// The soul price is 2^(R-1)*(S+1), with R the real army rank, so R=2, S=3 costs 8 souls.
		// At S=-1 it is 0, so the check below pins the bar full while the jewel rank-up is
		// pending.
		PriceSoul = Mathf.Pow(2, HeroProperties.HeroArmyRank[heroID] - 1) + HeroProperties.HeroStarArmyRank[heroID] * Mathf.Pow(2, HeroProperties.HeroArmyRank[heroID] - 1);
		// A locked hero shows level and damage 0, disabled star buttons and no bonus text.
		if(HeroProperties.HeroUnlock[heroID] == 0)
		{
			UI_Upgrade_Up.SetSprite("ui_btn_upgrade_star_disable");
			UI_Upgrade_Down.SetSprite("ui_btn_upgrade_star_disable");
			UI_Txt_Level.text = "Lv. " + 0;
			UI_Txt_Damage.text = "Dmg: " + 0;
			UI_Progress.ClipRect = new Rect(-1, 0, 1f, 1f);
			UI_Txt_Dmg_Percent.gameObject.SetActive(false);
		}
		else
		{
			UI_Upgrade_Up.SetSprite("ui_btn_upgrade_star_normal");
			UI_Upgrade_Down.SetSprite("ui_btn_upgrade_star_activity");
			UI_Txt_Level.text = "Lv. " + HeroProperties.HeroLevel[heroID];
			UI_Txt_Damage.text = "Dmg: " + Util.DoubleConvert(GetDamageOfHero(), 2);
			UI_Txt_Dmg_Percent.gameObject.SetActive(true);
			UI_Txt_Dmg_Percent.text = "+" + DamagePercent + "% Damage";
		}
		UI_Head_Icon.SetSprite(HeadIcon[heroID]);
		UI_Txt_Name.text = HeroName[heroID];
		UI_Txt_Jewel.text = HeroProperties.HeroSoul[heroID] + "/" + PriceSoul;
		// PriceSoul is a float, so the division is fractional and 3 souls of 8 put the clip at x =
		// -0.625. The clip x runs from -1 toward 0 as souls approach the price, and any surplus
		// pins it at 0.
		if(HeroProperties.HeroSoul[heroID] >= PriceSoul)
			UI_Progress.ClipRect = new Rect(0, 0, 1f, 1f);
		else
			UI_Progress.ClipRect = new Rect(-1 + HeroProperties.HeroSoul[heroID] / PriceSoul, 0, 1f, 1f);
	}

	/// <summary>
	/// Does nothing for a locked hero and changes nothing at army rank 6 or above. Star ranks 0 to
	/// 3 buy the next star with souls, -1 buys the rank-up with jewels, and 4 or 5 buy the fifth
	/// star. Below rank 5 that leads to the -1 state, and at rank 5 it sets the final star rank 5.
	/// A soul shortfall opens the convert dialog, while a jewel shortfall does nothing.
	/// </summary>
	public void OnClickUpgrade()
	{
		if(HeroProperties.HeroUnlock[heroID] != 0){
			if(HeroProperties.HeroArmyRank[heroID] < 6){
				if (HeroProperties.HeroStarArmyRank[heroID] < 4) {
					if (HeroProperties.HeroStarArmyRank[heroID] != -1) {
						// Upgrade Add Star Current
						if(HeroProperties.HeroSoul[heroID] >= PriceSoul)
						{
							HeroProperties.HeroSoul[heroID] -= (int)PriceSoul;
							HeroProperties.HeroStarArmyRank[heroID]++;
							if(HeroProperties.HeroStarArmyRank[heroID] > 0){
								// The new star count S lights index S-1, so going from 2 to 3
								// stars fills UI_Star[2].
								UI_Star[HeroProperties.HeroStarArmyRank[heroID] - 1].SetSprite("ui_icon_star_3");
								SpawnStarEffect(UI_Star[HeroProperties.HeroStarArmyRank[heroID] -1].gameObject.transform.position);
							}
							UpgradeSuccess();
						}
						else
						{
							// The dialog receives the full PriceSoul at ten jewels per soul, for
							// example 8 souls for 80 jewels, with this object as its target.
							UI_DialogConvert.GetComponent<WindowsUIConvert>().target = gameObject;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().IDItem = heroID;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().NumberItem = (int)PriceSoul;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().PriceItem = PriceSoul*10;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().strMess = "Buy " + PriceSoul + "<sprite=" + GameVariables.Sticker[heroID] +">"
							+ " with " + PriceSoul*10 + "<sprite=" + GameVariables.Sticker[30] +">"+ " Do you want continue?";
							UI_DialogConvert.SetActive(true);
						}
					} else {
						// Upgrade Star Army Rank
						if(GameVariables.Jewel >= 50 * System.Math.Pow(2, HeroProperties.HeroArmyRank[heroID] - 1))
						{
							// The rank-up costs 50*2^(R-1) jewels, 100 at rank 2. The star rank
							// goes from -1 to 0, and HeroArmyRankTemp, already raised when the
							// fifth star was bought, now equals the new rank.
							GameVariables.Jewel -= 50 * System.Math.Pow(2, HeroProperties.HeroArmyRank[heroID] - 1);
							HeroProperties.HeroStarArmyRank[heroID]++;
							HeroProperties.HeroArmyRank[heroID]++;
							for(int i=0; i< UI_Star.Length; i++){
								UI_Star[i].SetSprite("ui_icon_star_4");
							}
							UI_Txt_Name.color = Util.Color_Code[HeroProperties.HeroArmyRank[heroID]-1];
							// The -1 state is only entered from the rank-below-5 branch, so
							// through this method the rank tops out at 5 and the IconFrame index
							// at 4.
							UI_Icon_Frame.SetSprite(IconFrame[HeroProperties.HeroArmyRank[heroID]-1]);
							EventManager.FireHeroArmyRankListener ();
							UI_Soul.SetActive(true);
							UI_Rankup.SetActive(false);
							UpgradeSuccess();
						}
					}



				}else {
					// Upgrade Star Army Rank
					if(HeroProperties.HeroArmyRank[heroID] < 5){
						// With four stars below rank 5, the fifth star sets the star rank to -1
						// and moves HeroArmyRankTemp ahead, so the next redraw prices the rank-up
						// and shows its bonus.
						if(HeroProperties.HeroSoul[heroID] >= PriceSoul)
						{
							HeroProperties.HeroSoul[heroID] -= (int)PriceSoul;
							HeroArmyRankTemp++;
							HeroProperties.HeroStarArmyRank[heroID] = -1;
							UI_Star[4].SetSprite("ui_icon_star_3");
							SpawnStarEffect(UI_Star[4].gameObject.transform.position);
							UI_Soul.SetActive(false);
							UI_Rankup.SetActive(true);
							// Shows the same 50*2^(R-1) jewel cost that is checked when the
							// rank-up is bought.
							UI_Txt_PriceUpRank.text = "Price: " + 50 * System.Math.Pow(2, HeroProperties.HeroArmyRank[heroID] - 1);
							UpgradeSuccess();
						}
						else
						{
							UI_DialogConvert.GetComponent<WindowsUIConvert>().target = gameObject;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().IDItem = heroID;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().NumberItem = (int)PriceSoul;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().PriceItem = PriceSoul*10;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().strMess = "Buy " + PriceSoul + "<sprite=" + GameVariables.Sticker[heroID] +">"
							+ " with " + PriceSoul*10 + "<sprite=" + GameVariables.Sticker[30] +">"+ " Do you want continue?";
							UI_DialogConvert.SetActive(true);	
						}

					}else {
						// At rank 5 the fifth star ends progression: star rank 5 hides the upgrade
						// button, here and in Init, and hides both panels.
						if(HeroProperties.HeroSoul[heroID] >= PriceSoul)
						{
							HeroProperties.HeroSoul[heroID] -= (int)PriceSoul;
							HeroProperties.HeroStarArmyRank[heroID] = 5;
							UI_Star[4].SetSprite("ui_icon_star_3");
							UI_Upgrade_Down.transform.parent.gameObject.SetActive(false);
							SpawnStarEffect(UI_Star[4].gameObject.transform.position);
							UI_Soul.SetActive(false);
							UI_Rankup.SetActive(false);
							UpgradeSuccess();
						}
						else
						{
							UI_DialogConvert.GetComponent<WindowsUIConvert>().target = gameObject;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().IDItem = heroID;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().NumberItem = (int)PriceSoul;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().PriceItem = PriceSoul*10;
							UI_DialogConvert.GetComponent<WindowsUIConvert>().strMess = "Buy " + PriceSoul + "<sprite=" + GameVariables.Sticker[heroID] +">"
							+ " with " + PriceSoul*10 + "<sprite=" + GameVariables.Sticker[30] +">"+ " Do you want continue?";
							UI_DialogConvert.SetActive(true);	
						}
					}
				}	
			}
			// Recomputes DamagePercent and PriceSoul from the changed state and redraws, whether
			// or not anything was bought.
			UpgradeSkill();
			if(GameVariables.TutorialIndex == 12){
				EventManager.FireCloseTutorialListener();
				EventManager.FireOpenTutorialListener();
			}
		}
	}

	void UpgradeSuccess(){
		// Stores the pre-purchase DamagePercent as a multiplier, so 180 becomes 2.8, which
		// GetDamageOfHero adds into its factor.
		HeroProperties.HeroArmyRankDamage[heroID] = 1 + DamagePercent/100f;
		EventManager.FireHeroStarArmyRankListener();

		GameObject HBL = Instantiate(HeroBuffLevel) as GameObject;
		HBL.transform.position = UI_Icon_Frame.gameObject.transform.position;
		HBL.transform.rotation = Quaternion.identity;
		Destroy(HBL, 0.4f);
	}

	public void onClickClose(){
		AudioController.Instance.PlayAudio(AudioController.Instance.effect_close_windows);
		// The window is deactivated only once the shrink tween completes.
		Popup.transform.DOScale(Vector3.zero, 0.25f).SetEase(Ease.InBack).OnComplete(OnCompleteZoomOut);
		if(GameVariables.TutorialIndex == 13)
			EventManager.FireCloseTutorialListener();
	}

	void OnCompleteZoomOut(){
		this.gameObject.SetActive(false);
		// The scale returns to one while the object is inactive, so the From() tween in OnEnable
		// has a full size to grow to.
		Popup.transform.localScale = Vector3.one;
	}
	private void SpawnStarEffect(Vector3 _position)
	{
		GameObject star = Instantiate(StarEffect) as GameObject;
		star.transform.position = _position;
		star.transform.rotation = Quaternion.identity;
		Destroy(star, 0.6f);
	}

	/// <summary>
	/// Builds a numeric prefix from n = heroID+1. Below 10 it is "200"+n (heroID 0 gives "2001"),
	/// and from 10 to 22 it is "20"+n (heroID 12 gives "2013"). From 23 to 29 it is
	/// "200"+(heroID-19) (heroID 24 gives "2005"), and from 30 up it is "20"+(heroID-19) (heroID 29
	/// gives "2010").
	/// </summary>
	string ReturnString(int heroID){
		string BackValue = string.Empty;
		if((heroID + 1) < 10)
			BackValue = "200" + (heroID+1) ;
		else
			if((heroID + 1) > 22 && (heroID + 1) < 30)
				BackValue = "200" + (heroID - 19) ;
			else 
				if ((heroID + 1) > 29)
					BackValue = "20" + (heroID - 19) ;
				else
					BackValue = "20" + (heroID+1);
		return BackValue;
	}


	/// <summary>
	/// Base damage times the sum of the damage percent, the army rank multiplier and 0.5 per item
	/// rank; with 1, 1.8 and item rank 2 the factor is 3.8.
	/// </summary>
	double GetDamageOfHero(){
		return HeroProperties.HeroDamage[heroID] 
			* (HeroProperties.HeroDamagePercent[heroID]
			+ HeroProperties.HeroArmyRankDamage[heroID]
			+ (HeroProperties.HeroItem[heroID] * 50f / 100f));
	}
}
