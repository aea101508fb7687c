// The GamePlay scene, built in code: cameras, the battlefield, the HUD, the side panel with its
// tabs, and every object the scripts read, wired as their code and comments imply. The windows
// and the prefabs are in GamePlayWindows.cs and GamePlayPrefabs.cs.
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using static Play.Build;

namespace Play
{
    partial class GamePlayScene
    {
        /// <summary>
        /// Entry point. Each call builds on a fresh instance, so the fields below only link the
        /// steps of a single build.
        /// </summary>
        public static void Build() => new GamePlayScene().Make();

        GameController game;
        UIController ui;
        Player player;
        tk2dUICamera uiCamera;
        /// <summary>
        /// hud and slider are searched by child name in MakeNotification, so renaming their buttons
        /// breaks those lookups.
        /// </summary>
        GameObject hud, battlefield, slider;
        /// <summary>
        /// Three HUD icon transforms, given to the game in the order jewel, gold, crystal sprite.
        /// </summary>
        Transform[] coinTargets;
        /// <summary>
        /// Parallel arrays: tabs[i] is the button for tabContents[i].
        /// </summary>
        GameObject[] tabs, tabContents;

        void Make()
        {
            // Both cameras stand at z -10; the MainCamera tag is what Camera.main looks up.
            var camera = Go("Main Camera", (Transform)null, 0, 0, -10);
            camera.tag = "MainCamera";
            camera.Add<Camera>();
            uiCamera = Go("UI Camera", (Transform)null, 0, 0, -10).Add<tk2dUICamera>();

            // The two controllers are created before every builder step, because nearly all of
            // those steps assign into game or ui.
            var gameGo = Go("GameController");
            gameGo.tag = "_GameController";
            game = gameGo.Add<GameController>();
            var uiGo = Go("UIController");
            uiGo.tag = "_UIController";
            ui = uiGo.Add<UIController>();

            // Order matters. The prefabs come first because the battlefield and panels copy their
            // references (playerClone, buffLevel, hp1, skillSlot). The HUD precedes the
            // notification step, which finds BtnAchievement under it. The slider precedes the
            // tutorial and notification steps, which read tabs, tabContents, uiPlayer, heroRows,
            // skins and tavern.
            MakePrefabs();
            MakeBattlefield();
            MakeHud();
            MakeWindows();
            MakeSlider();
            MakeTutorial();
            MakeNotification();

            var reporter = Go("Reporter");
            reporter.Add<Reporter>();
            reporter.Add<ReporterGUI>();
        }

        void MakeBattlefield()
        {
            battlefield = Go("Battlefield");
            game.Background = Sprite("Background", battlefield, 0, 0, "scene_bingxue");
            // Pushed back to z 5, behind everything else the main camera sees.
            game.Background.transform.localPosition = new Vector3(0, 0, 5);
            game.TransformEnemy = Go("EnemyHolder", battlefield, 1.8f, -2.5f).transform;
            var slots = Go("HeroSlots", battlefield);
            // Thirty ground slots in rows of six, 0.45 apart across and 0.5 apart down. For
            // example, slot 7 is column 1, row 1, at (-2.75, -1.7).
            game.HeroListTransform = Enumerable.Range(0, 30)
                .Select(i => Go("Ground" + i, slots, -3.2f + (i % 6) * 0.45f, -1.2f - (i / 6) * 0.5f).transform).ToArray();
            // Eight sky slots in rows of four, 0.8 apart both ways; slot 5 lands at (-2.4, 2.0).
            game.SkyListTransform = Enumerable.Range(0, 8)
                .Select(i => Go("Sky" + i, slots, -3.2f + (i % 4) * 0.8f, 1.2f + (i / 4) * 0.8f).transform).ToArray();

            var playerGo = Go("Player", battlefield, -0.6f, -2.5f);
            // Runs after MakePrefabs, because MakePlayer copies playerClone, buffLevel, tapEffect,
            // airBlade and hp1.
            player = MakePlayer(playerGo);
            Sprite("BuffBlue", playerGo, 0, 0.5f, "buff_blue", false);
            Sprite("BuffRed", playerGo, 0, 0.5f, "buff_red", false);
            Sprite("BuffYellow", playerGo, 0, 0.5f, "buff_yellow", false);
            // These lookups use the names just given, so renaming any of the three sprites breaks
            // them.
            player.BuffBlue = playerGo.transform.Find("BuffBlue").gameObject;
            player.BuffRed = playerGo.transform.Find("BuffRed").gameObject;
            player.BuffYellow = playerGo.transform.Find("BuffYellow").gameObject;
            // The clone template gets its own Player and skeleton. Its PlayerClone field ends up
            // pointing at itself, and it gets no buff sprites.
            MakePlayer(playerClone);

            var talk = Go("TalkShow", battlefield, 0, 0, -4).Add<TalkShow>();
            // Content starts inactive, which hides the icon, box and text together; TxtTalk is
            // also created inactive on its own.
            talk.Content = Go("Content", talk.gameObject, 0, 0, 0, false);
            talk.Icon = Sprite("Icon", talk.Content, -2.5f, 0, "ui_talk_icon").gameObject;
            talk.TalkBox = Sprite("TalkBox", talk.Content, 0.5f, 0, "ui_talk_box").gameObject;
            talk.TxtTalk = Text("TxtTalk", talk.TalkBox, 0, 0, "Welcome, hero! Tap anywhere to begin, then tap the monster to attack it.", false);
            player.talkshow = talk;
            // GetComponent finds a Player only because MakePlayer(playerClone) ran above.
            playerClone.GetComponent<Player>().talkshow = talk;

            // Same x as the enemy holder, 2.7 above it.
            var health = Go("EnemyHealth", battlefield, 1.8f, 0.2f).Add<EnemyHealth>();
            health.HealthBar = Clipped("HealthBar", health.gameObject, 0, 0, "ui_hp_bar");
            health.TxtHealth = Text("TxtHealth", health.gameObject, 0, 0.3f);
            game.EnemyHealthScript = health;
        }

        Player MakePlayer(GameObject go)
        {
            var p = go.Add<Player>();
            p.skeletonAnimation = Skeleton(go, "dung im", Anim("dung im", 1f), Anim("attack_1", 0.3f, ("attack", 0.1f)),
                Anim("attack_2", 0.3f, ("attack", 0.1f)), Anim("attack_3", 0.3f, ("attack", 0.1f)), Anim("attack_4", 0.3f, ("attack", 0.1f)));
            p.PlayerClone = playerClone;
            p.BuffLevel = buffLevel;
            p.TapEffect = tapEffect;
            p.AirBlade = airBlade;
            p.HP = hp1;
            return p;
        }

        void MakeHud()
        {
            hud = Go("HUD", (Transform)null, 0, 0, -1);
            // The sprites mirror the pickups: IconJewel uses the jewel's sprite, and IconDiamond
            // uses the crystal's.
            coinTargets = new[]
            {
                Sprite("IconJewel", hud, -2.6f, 5.9f, "ui_icon_diamond").transform,
                Sprite("IconGold", hud, -0.4f, 5.9f, "ui_jinbi").transform,
                Sprite("IconDiamond", hud, 1.8f, 5.9f, "ui_icon_jinghua").transform,
            };
            game._TransTarget = coinTargets;
            // Each amount text sits 0.5 to the right of its icon.
            game.TxtJewel = Text("TxtJewel", hud, -2.1f, 5.9f);
            game.TxtGold = Text("TxtGold", hud, 0.1f, 5.9f);
            game.TxtDiamond = Text("TxtDiamond", hud, 2.3f, 5.9f);
            ui.UI_TapDamage = Text("TxtTapDamage", hud, -1.5f, 5.3f);
            ui.UI_DPS = Text("TxtDPS", hud, 1.5f, 5.3f);

            // The stage and wave labels are tk2d text, not TextMeshPro like most of the HUD.
            game.UI_Scene = Go("UI_Scene", hud, 0, 4.6f);
            game.TxtStage = Tk2dText("TxtStage", game.UI_Scene, -0.6f, 0);
            game.TxtWave = Tk2dText("TxtWave", game.UI_Scene, 0.6f, 0);

            // The boss strip starts hidden, so its timer and buttons show only once UI_Boss is
            // activated.
            var boss = game.UI_Boss = Go("UI_Boss", hud, 0, 4f, 0, false);
            game.UI_Time = Tk2dText("UI_Time", boss, 0, 0.2f, "30").gameObject;
            // Two fonts for the timer; it starts on NormalFont.
            game.NormalFont = new tk2dFontData("font_normal");
            game.FreezeFont = new tk2dFontData("font_freeze");
            game.UI_Time.GetComponent<tk2dTextMesh>().font = game.NormalFont;
            game.UI_Time_Progress = Clipped("UI_Time_Progress", boss, 0, -0.2f, "ui_time_bar").gameObject;
            // FightBoss and LeaveBoss share one spot and one method, OnClickSwitch on the game;
            // LeaveScp sits 0.5 below them. Each of the three also gets a SwitchBoss script.
            game.FightBoss = Button("FightBoss", boss, 2.6f, 0, game, "OnClickSwitch", "ui_btn_fight_boss");
            game.LeaveBoss = Button("LeaveBoss", boss, 2.6f, 0, game, "OnClickSwitch", "ui_btn_leave_boss");
            game.LeaveScp = Button("LeaveScp", boss, 2.6f, -0.5f, game, "OnClickSwitch", "ui_btn_leave_boss");
            foreach (var b in new[] { game.FightBoss, game.LeaveBoss, game.LeaveScp }) b.Add<SwitchBoss>();
            game.UI_FreezeTime = Button("BtnFreeze", boss, -2.6f, 0, ui, "onClickFreezeTime", "ui_btn_freeze");

            // The left column steps down 0.6 from y 5.2: achievement, daily gift, egg beater,
            // robot, VIP.
            Button("BtnAchievement", hud, -3.2f, 5.2f, ui, "onClickAchivement", "ui_btn_achievement", 0.5f, 0.5f);
            var daily = Button("BtnDailyGift", hud, -3.2f, 4.6f, ui, "onClickEverday", "ui_btn_daily_gift", 0.5f, 0.5f);
            Button("BtnEggBeater", hud, -3.2f, 4.0f, ui, "onClickEggBeater", "ui_btn_egg_beater", 0.5f, 0.5f);
            Button("BtnRobot", hud, -3.2f, 3.4f, ui, "onClickRobot", "ui_btn_robot", 0.5f, 0.5f);
            Button("BtnVIP", hud, -3.2f, 2.8f, ui, "onClickVIP", "ui_btn_vip", 0.5f, 0.5f);
            Button("BtnBuyGold", hud, 0.9f, 5.9f, ui, "onClickBuyGold", "ui_btn_add", 0.3f, 0.3f);
            Button("BtnShop", hud, -1.3f, 5.9f, ui, "onClickOnBar", "ui_btn_add", 0.3f, 0.3f);
            // The daily-gift badge is a child of that button and stays hidden until it is shown.
            notifiDailyGift = Badge("Notifi", daily, 0.2f, 0.2f);

            var skills = Go("Skills", hud, 0, -5.8f);
            // Both arrays are indexed like the skill buttons, 0 to 5.
            ui.UI_SkinLock = new GameObject[6];
            ui.UI_SkinLoad = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Buttons run from x -2.5 to 2.5, one unit apart. The names are 1-based, but the
                // stored index is i, from 0 to 5. Each button starts with its lock shown and its
                // timer hidden.
                var skill = Button("Skill" + (i + 1), skills, -2.5f + i, 0, ui, "OnClickSkill", "ui_skill_" + (i + 1), 0.8f, 0.8f, i);
                ui.UI_SkinLock[i] = Sprite("Lock", skill, 0, 0, "ui_icon_lock").gameObject;
                ui.UI_SkinLoad[i] = Go("Load", skill, 0, 0, 0, false);
                Text("TxtTime", ui.UI_SkinLoad[i], 0, 0);
            }
            ui.UI_AutoTime = Text("UI_AutoTime", hud, 2.2f, -4.9f, "", false);

            var unlock = Go("UnlockWithBoss", hud, 2.6f, 2.8f);
            ui.UI_IconHero = Sprite("IconHero", unlock, 0, 0, "");
            ui.UI_TextNotice = Text("TxtNotice", unlock, 0, -0.5f);

            // AdWarning is nested in an anchor at (-2, 2), so it sits at (-4.5, 2) relative to the
            // HUD.
            ui.UI_AdWarning = Go("AdWarning", Go("AdAnchor", hud, -2f, 2f), -2.5f, 0);
            ui.UI_TxtAdCD = Text("TxtAdCD", ui.UI_AdWarning, 0, 0);

            var options = Go("Options", hud, 3.2f, -4.6f).Add<BtnOptions>();
            // The setting button sits at the base and the other three stack above it 0.6 apart.
            // Those three are then hidden, so only the setting button shows at first.
            options.BtnSetting = Button("BtnSetting", options.gameObject, 0, 0, options, "OnClickSetting", "ui_btn_setting", 0.5f, 0.5f);
            options.BtnAudio = Button("BtnAudio", options.gameObject, 0, 0.6f, options, "OnClickAudio", "ui_btn_sound_a", 0.5f, 0.5f);
            options.BtnRate = Button("BtnRate", options.gameObject, 0, 1.2f, options, "OnClickRate", "ui_btn_rate", 0.5f, 0.5f);
            options.BtnFacebook = Button("BtnFacebook", options.gameObject, 0, 1.8f, options, "OnClickFacebook", "ui_btn_facebook", 0.5f, 0.5f);
            foreach (var b in new[] { options.BtnAudio, options.BtnRate, options.BtnFacebook }) b.SetActive(false);

            var offline = Go("OfflineGold", hud, -2.6f, 1.2f).Add<OfflineGold>();
            offline._gamecontroller = game;
            // The button starts hidden.
            offline.BtnRevice = Button("BtnRevice", offline.gameObject, 0, 0, offline, "OnClickRevice", "ui_btn_offline_gold", 0.8f, 0.5f);
            offline.BtnRevice.SetActive(false);
            offlineGold = offline;
        }

        void MakeSlider()
        {
            // The panel anchor sits at x 6.5 and z -2. With the slider at -0.15 and the handle at
            // -3.2, the handle ends up at x 3.15 in world space.
            var anchor = Go("SliderAnchor", (Transform)null, 6.5f, 0, -2);
            slider = ui.Slider = Go("Slider", anchor, -0.15f, 0);
            var handle = Button("BtnSlider", slider, -3.2f, 0, ui, "onClickOutSlider", "ui_btn_slider", 0.4f, 1f);
            ui.BtnSlider = handle.GetComponent<tk2dSprite>();
            // A -1 x scale mirrors the handle sprite.
            ui.BtnSlider.scale = new Vector3(-1, 1, 1);

            var tabBar = Go("Tabs", slider, -2.6f, 5.7f);
            tabs = new GameObject[5];
            string[] icons = { "ui_btn_yx_a", "ui_btn_yb_a", "ui_btn_jg_a", "ui_btn_scp_a", "ui_btn_shop_a" };
            for (int i = 0; i < 5; i++)
            {
                // Tabs sit 0.6 apart from the bar's origin, and each stores its index so
                // onClickButtonSwitch can tell them apart. The order is player, hero, tavern,
                // boss, shop.
                tabs[i] = Button("Tab" + i, tabBar, i * 0.6f, 0, ui, "onClickButtonSwitch", "ui_btn_bg_a", 0.55f, 0.5f, i);
                Sprite("Icon", tabs[i], 0, 0, icons[i]);
            }
            ui.SwitchButtons = tabs;

            // Only the player and hero tabs scroll; the indices match tabs 0 to 4.
            tabContents = new[] { Tab("PlayerTab", true), Tab("HeroTab", true), Tab("TavernTab", false), Tab("BossTab", false), Tab("ShopTab", false) };
            ui.TabContents = tabContents;
            // These builders run after ui.TabContents is set. The tavern step reads newHero and
            // dialogMessage, and the hero step reads heroSkillWindow.
            MakePlayerTab(tabContents[0]);
            MakeHeroTab(tabContents[1]);
            MakeTavernTab(tabContents[2]);
            MakeBossTab(tabContents[3]);
            MakeShopTab(tabContents[4]);
        }

        GameObject Tab(string name, bool scrolls)
        {
            // Every tab's content shares the same local spot, (3, 2.9), under the slider.
            var tab = Go(name, slider, 3f, 2.9f);
            if (scrolls) tab.Add<tk2dUIScrollableArea>();
            return tab;
        }

        UIPlayer uiPlayer;
        UISkin[] skins;

        void MakePlayerTab(GameObject tab)
        {
            var row = Go("UIPlayer", tab, 0, -0.4f);
            var p = uiPlayer = row.Add<UIPlayer>();
            p.PlayerScript = player;
            p.TxtPlayerName = Text("TxtName", row, -1, 0.15f, "Hero");
            p.TxtPlayerLevel = Text("TxtLevel", row, 0, 0.15f);
            p.TxtPlayerDamage = Text("TxtDamage", row, -1, -0.15f);
            // With a null sprite the button has no art of its own; the Up and Down children supply
            // it.
            var button = Button("BtnUpgradePlayer", row, 1.2f, 0, p, "OnClickUpgradePlayer", null);
            p.BtnUpSprite = Sprite("Up", button, 0, 0, "ui_btn_blue_normal");
            p.BtnDownSprite = Sprite("Down", button, 0, 0, "ui_btn_blue_activity");
            p.TxtPlayerDamageIncrease = Text("TxtIncrease", button, 0, 0.1f);
            p.TxtPlayerPrice = Text("TxtPrice", button, 0, -0.1f);
            p.Notifi_Player = Badge("Notifi", button, 0.35f, 0.15f);

            string[] skinNames = { "Power Strike", "Shadow Clone", "Critical Eye", "War Cry", "Berserk", "Midas Touch" };
            // Display strings only, used as the starting price text of each card.
            string[] unlockPrices = { "12.9K", "89K", "441.3K", "1.92M", "7.86M", "30.74M" };
            skins = new UISkin[6];
            for (int i = 0; i < 6; i++)
            {
                // Cards step down 0.75 from y -1.2, so Skin6 sits at -4.95.
                var card = Go("Skin" + (i + 1), tab, 0, -1.2f - i * 0.75f);
                var skin = skins[i] = card.Add<UISkin>();
                skin.index = i;
                skin.UIController = ui;
                skin.TxtSkinName = Text("TxtName", card, -1, 0.2f, skinNames[i]);
                skin.TxtSkinLevel = Text("TxtLevel", card, 0, 0.2f);
                skin.TxtSkinDes = Text("TxtDes", card, -0.5f, -0.15f);
                var btn = Button("BtnUpgrade", card, 1.2f, 0, skin, "OnClickSkinUpgrade", null);
                skin.BtnNormal = Sprite("Normal", btn, 0, 0, "ui_btn_green_normal");
                skin.BtnActive = Sprite("Active", btn, 0, 0, "ui_btn_green_activity");
                skin.TxtSkinIncrease = Text("TxtIncrease", btn, 0, 0.1f);
                var price = Go("Price", btn, 0, -0.1f);
                skin.IconFrame = Sprite("Icon", price, -0.2f, 0, "ui_jinbi");
                skin.TxtSkinPrice = Text("TxtPrice", price, 0.1f, 0, unlockPrices[i]);
                skin.Notifi_Skill = Badge("Notifi", btn, 0.35f, 0.15f);
            }
        }

        UIHero[] heroRows;

        void MakeHeroTab(GameObject tab)
        {
            // Rows step down 0.3 from -0.2, so Hero29 sits at -8.9. The row index is the hero id,
            // matching the soul and hero templates.
            heroRows = new UIHero[30];
            for (int i = 0; i < 30; i++)
            {
                var row = Go("Hero" + i, tab, 0, -0.2f - i * 0.3f);
                var h = heroRows[i] = row.Add<UIHero>();
                h.heroID = i;
                h.Name = HeroProperties.Name[i];
                h.SoulName = HeroProperties.SoulName[i];
                h.UI_HeroSkillPanel = heroSkillWindow.gameObject;
                h.HeroBuffLevel = heroBuffLevel;
                h.UI_Skill_Prefab = skillSlot;
                var icon = Button("BtnIcon", row, -1.2f, 0, h, "OnClickOpenSkill", "ui_icon_frame_white", 0.3f, 0.3f);
                h.HeroIcon = icon.GetComponent<tk2dSprite>();
                // The head sprite sits on the icon button, so a tap on the face reaches
                // OnClickOpenSkill.
                Sprite("Head", icon, 0, 0, HeroProperties.HeroName[i]);
                h.TxtHeroName = Text("TxtName", row, -0.6f, 0.08f);
                h.TxtHeroDamage = Text("TxtDamage", row, -0.6f, -0.08f);
                h.TxtHeroNext = Text("TxtNext", row, 0.2f, -0.08f);
                h.UI_Skill_Container = Go("Skills", row, 0.2f, 0.08f);
                // Five stars, 0.1 apart, starting at x -1.1.
                h.UI_Icon_Star = Enumerable.Range(0, 5).Select(s => Sprite("Star" + s, row, -1.1f + s * 0.1f, -0.12f, "ui_icon_star_2")).ToArray();
                h.UI_Remind = Go("Remind", row, 0, 0, 0, false);
                var btn = Button("BtnUpgrade", row, 1.3f, 0, h, "OnClickHeroUpgrade", null, 0.6f, 0.28f);
                // Both state sprites start with the disabled look.
                h.BtnUpgradeUp = Sprite("Up", btn, 0, 0, "ui_btn_disabled");
                h.BtnUpgradeDown = Sprite("Down", btn, 0, 0, "ui_btn_disabled");
                h.HeroSoulIcon = Sprite("SoulIcon", btn, -0.2f, 0.06f, HeroProperties.SoulName[i]);
                h.TxtHeroDiamondPrice = Text("TxtDiamondPrice", btn, 0.1f, 0.06f);
                h.HeroGoldIcon = Sprite("GoldIcon", btn, -0.2f, -0.06f, "ui_jinbi");
                h.TxtHeroGoldPrice = Text("TxtGoldPrice", btn, 0.1f, -0.06f);
                // Notifi_0 hangs on the icon and Notifi_1 on the upgrade button; the notification
                // step collects both.
                h.Notifi_0 = Badge("Notifi_0", icon, 0.12f, 0.12f);
                h.Notifi_1 = Badge("Notifi_1", btn, 0.25f, 0.1f);
            }
        }

        void MakeTavernTab(GameObject tab)
        {
            // The gift script sits on the tab object itself, and both chest buttons send their
            // messages to it.
            var gift = tab.Add<UIDailyGift>();
            gift._UIController = ui;
            gift.UI_NewHero = newHero;
            gift.UI_Dialog = dialogMessage.gameObject;
            var normal = Button("BtnNormal", tab, -0.7f, -1, gift, "OnClickOpenNormal", null, 1.2f, 0.6f);
            gift.BtnUpNormalOpen = Sprite("Up", normal, 0, 0, "ui_tavern_btn_free_1");
            gift.BtnDownNormalOpen = Sprite("Down", normal, 0, 0, "ui_tavern_btn_free_2");
            gift.Txt_NormalTime = Text("TxtTime", normal, 0, -0.5f);
            gift.Notifi_Normal = Badge("Notifi", normal, 0.5f, 0.25f);
            var special = Button("BtnSpecial", tab, 0.7f, -1, gift, "OnClickOpenSpecial", null, 1.2f, 0.6f);
            gift.BtnUpSpecialOpen = Sprite("Up", special, 0, 0, "ui_tavern_btn_free_1");
            gift.BtnDownSpecialOpen = Sprite("Down", special, 0, 0, "ui_tavern_btn_free_2");
            gift.Txt_SpecialTime = Text("TxtTime", special, 0, -0.5f);
            gift.Notifi_Special = Badge("Notifi", special, 0.5f, 0.25f);
            Text("TxtNormal", tab, -0.7f, -0.4f, "Normal chest: heroes 1-10");
            Text("TxtSpecial", tab, 0.7f, -0.4f, "Special chest: heroes 11-30");
            // Kept so the notification step can collect the two chest badges.
            tavern = gift;
        }

        void MakeBossTab(GameObject tab)
        {
            ui.UI_Remaining = Text("TxtRemaining", tab, 0, -0.3f);
            // Five boss cards for stages 10 to 50, 0.9 apart. EnemyID runs from 1 to 5, and the
            // fight button's index from 0 to 4.
            int[] stages = { 10, 20, 30, 40, 50 };
            for (int i = 0; i < stages.Length; i++)
            {
                var card = Go("Boss" + (i + 1), tab, 0, -1 - i * 0.9f);
                var boss = card.Add<UIBoss>();
                boss._Stage = stages[i];
                boss._GameController = game;
                boss._UIController = ui;
                boss.SceneSpcBg = sceneSpcBg;
                boss.BGName = "scene_gongdian";
                boss.EnemyID = i + 1;
                // The caption uses HeroProperties.Name[0] to [4], one per stage.
                Text("TxtName", card, -0.6f, 0, "Boss of stage " + stages[i] + ": " + HeroProperties.Name[i] + " souls");
                Button("BtnFight", card, 1.2f, 0, boss, "OnClickFight", "ui_btn_fight", 0.8f, 0.4f, i);
            }
        }

        void MakeShopTab(GameObject tab)
        {
            // The bank script sits on the tab itself, so the pack buttons below and the exchange
            // rows share one WindowsBank.
            var bank = tab.Add<WindowsBank>();
            MakeBank(bank, tab, 0.6f);
            string[] packs = { "Buy180Diamond", "Buy500Diamond", "Buy1200Diamond", "Buy3100Diamond", "Buy6500Diamond", "Buy14000Diamond" };
            string[] amounts = { "540", "1500", "3600", "9300", "19500", "42000" };
            for (int i = 0; i < packs.Length; i++)
            {
                // Two columns and three rows, so pack 3 lands at (0.7, -4.0). The button name
                // doubles as the message, so each pack calls a WindowsBank method of the same
                // name.
                var b = Button(packs[i], tab, -0.7f + (i % 2) * 1.4f, -3.2f - (i / 2) * 0.8f, bank, packs[i], "ui_btn_diamond_pack", 1.2f, 0.6f);
                // Each caption is three times the number in its pack name, for example 180 to 540.
                Text("Txt", b, 0, 0, amounts[i] + " diamonds");
            }
        }

        /// <summary>The exchange rows of a bank: 100 diamonds to gold (with the offer's text) and to 30 crystals.</summary>
        void MakeBank(WindowsBank bank, GameObject parent, float top)
        {
            bank._gamecontroller = game;
            bank.Coin = coin;
            bank.Crystal = crystal;
            bank.Jewel = jewel;
            // Rows are placed relative to top: the offer 1.2 below it and the crystal row 1.9
            // below; with top 0.6 these land at -0.6 and -1.3.
            var offer = Go("Offer", parent, 0, top - 1.2f);
            offer.Add<UIBank>().txtGoldChange = Text("TxtGoldChange", offer, 0, 0);
            // Each exchange button's price text starts at 100.
            var change1 = Button("BtnChange1", parent, 1.2f, top - 1.2f, bank, "OnClickChange1", "ui_btn_buy_normal");
            bank.PriceChange1 = Text("TxtPrice", change1, 0, 0, "100");
            Text("TxtCrystal", parent, 0, top - 1.9f, "Get 30 Crystals");
            var change2 = Button("BtnChange2", parent, 1.2f, top - 1.9f, bank, "OnClickChange2", "ui_btn_buy_normal");
            bank.PriceChange2 = Text("TxtPrice", change2, 0, 0, "100");
        }

        void MakeTutorial()
        {
            var tutorial = Go("Tutorial").Add<Tutorial>();
            tutorial.UIManager = uiCamera;
            tutorial._UIController = ui;
            tutorial.Hand_Tutorial = Sprite("Hand", tutorial.gameObject, 0, 0, "ui_tutorial_hand", false).gameObject;
            tutorial.ScrollPlayer = tabContents[0];
            // These lookups use the names MakePlayerTab and MakeHeroTab gave, so those names must
            // stay unchanged.
            tutorial.BtnUpgradePlayer = uiPlayer.transform.Find("BtnUpgradePlayer").gameObject;
            tutorial.ScrollHero = tabContents[1];
            tutorial.BtnSwitchHero = tabs[1];
            tutorial.BtnHero0 = heroRows[0].transform.Find("BtnUpgrade").gameObject;
            tutorial.BtnHeroZeus = heroRows[0].transform.Find("BtnIcon").gameObject;
            tutorial.BtnUpgradeZeus = heroSkillUpgrade;
            tutorial.BtnCloseWindowSkill = heroSkillClose;
            // A point above ground slot 20, at the same height (1.6) as a hero's Ultimate icon.
            var ultimatePoint = Go("UltimatePoint", game.HeroListTransform[20].gameObject, 0, 1.6f).transform;
            var newHeroPoint = Go("NewHeroPoint", (Transform)null, 0, -1.5f).transform;
            // Thirteen targets in step order. The hero tab appears three times and the first
            // hero's upgrade button twice, and BtnHeroPoint and NewHeroPoint are bare root objects
            // with no components.
            tutorial.TransformTutorial = new[]
            {
                game.TransformEnemy, tutorial.BtnUpgradePlayer.transform, tabs[1].transform, tutorial.BtnHero0.transform,
                tabs[1].transform, tutorial.BtnHero0.transform, ultimatePoint, Go("BtnHeroPoint", (Transform)null).transform,
                newHeroPoint, tabs[1].transform, tutorial.BtnHeroZeus.transform, heroSkillUpgrade.transform, heroSkillClose.transform,
            };
        }

        GameObject notifiDailyGift;
        OfflineGold offlineGold;
        UIDailyGift tavern;

        /// <summary>
        /// Runs last among the builders because it reads tabs, slider, hud, tavern, uiPlayer, skins
        /// and heroRows.
        /// </summary>
        void MakeNotification()
        {
            var n = Go("Notification").Add<Notification>();
            // Each button gets a new badge child under the given name; the three tab badges share
            // the name Notifi.
            n.NotifiAchieve = Badge("NotifiAchieve", hud.transform.Find("BtnAchievement").gameObject, 0.2f, 0.2f);
            n.NotifiSlider = Badge("NotifiSlider", slider.transform.Find("BtnSlider").gameObject, 0.15f, 0.4f);
            n.NotifiPlayer = Badge("Notifi", tabs[0], 0.2f, 0.2f);
            n.NotifiHero = Badge("Notifi", tabs[1], 0.2f, 0.2f);
            n.NotifiReward = Badge("Notifi", tabs[2], 0.2f, 0.2f);
            // A flat list of 69 badges: the two chest badges, the player badge, six skill badges,
            // then the 30 upgrade-button badges and the 30 icon badges, in that order.
            n.AllNotifi = new[] { tavern.Notifi_Normal, tavern.Notifi_Special, uiPlayer.Notifi_Player }
                .Concat(skins.Select(s => s.Notifi_Skill))
                .Concat(heroRows.Select(h => h.Notifi_1))
                .Concat(heroRows.Select(h => h.Notifi_0)).ToArray();
        }

        /// <summary>
        /// Hands the prefab templates and shared objects to the controllers; Diamond receives the
        /// crystal pickup.
        /// </summary>
        void WireControllers()
        {
            game._UIController = ui;
            game.Angel = angel;
            game.Enemys = enemies;
            game.Heros = heroes;
            game.Souls = souls;
            game.UI_RewardGold = rewardGold;
            game.UI_BtnHero = uiBtnHero;
            game.SpawnEffect = spawnEffect;
            game.SmokeEffect = smokeEffect;
            game.Jewel = jewel;
            game.Coin = coin;
            game.Diamond = crystal;
            game.SceneBossText = sceneBossText;
            game.SceneUnlockBg = sceneUnlockBg;
            game.SceneSpcFinish = sceneSpcFinish;
            game.SceneSpcFailure = sceneSpcFailure;
            ui.PlayerScript = player;
            ui._priceTxt = new TextMeshPro[0];
            // Hero 13's ultimate is placed on the enemy without a target; its path still needs one.
            foreach (var hero in heroes.Select(h => h.GetComponent<Hero>()).Where(h => h.ProjectileUltimate != null))
                hero.ProjectileUltimate.GetComponent<ProjectileUltimate>().TargetTransform = game.TransformEnemy;
        }
    }
}
