// The GamePlay scene's windows and dialogs, inactive until opened, and the window prefabs the
// scripts instantiate (new hero, rewards, gifts, the hero button).
using System.Linq;
using TMPro;
using UnityEngine;
using static Play.Build;

namespace Play
{
    partial class GamePlayScene
    {
        /// <summary>
        /// MakeDialog fills these three. MakeHeroSkill (through MakeConvert), MakeAutotap and
        /// MakeEggBeater read dialogBuyMore or dialogMessage, so MakeWindows has to assign the
        /// dialogs before it calls those builders.
        /// </summary>
        DialogController dialogMessage, dialogFreeze, dialogBuyMore;
        /// <summary>
        /// MakeHeroSkill sets this. MakeWindows then hands it to each of the three dialogs as
        /// _windowsSkill and to ui as UI_HeroSkillPanel.
        /// </summary>
        WindowsHeroSkill heroSkillWindow;
        /// <summary>
        /// Buttons from MakeHeroSkill, kept here on the scene rather than on WindowsHeroSkill: the
        /// upgrade button on the soul bar and the close button in the top corner.
        /// </summary>
        GameObject heroSkillUpgrade, heroSkillClose;

        /// <summary>A window: an inactive root in front of the scene, and a Content box that takes the touches on it.</summary>
        static (GameObject root, GameObject content) Window(string name, GameObject parent = null, float z = -5, float width = 6, float height = 8)
        {
            // The null parent is cast to Transform so the top-level Go overload is chosen.
            // Otherwise the root goes under the given object, as the prefab builders do with
            // prefabs. Only z varies between windows: dialogs use -7, the exit window -8 and the
            // larger windows -5 or -6.
            var root = parent == null ? Go(name, (Transform)null, 0, 0, z, false) : Go(name, parent, 0, 0, z, false);
            // Content sits under the root, so hiding or showing the root takes the whole window
            // with it.
            var content = Go("Content", root);
            // The collider covers the whole window body, by default 6 by 8. Program.Tap skips any
            // spot whose ray hits a collider, so this box keeps host taps off an open window.
            content.Add<BoxCollider>().size = new Vector3(width, height, 0.1f);
            content.Add<tk2dSprite>().SetSprite("ui_window_bg");
            return (root, content);
        }

        /// <summary>
        /// The order of calls matters. newHeroFromDialog must exist before MakeDialog reads it, and
        /// newHero before MakeBtnHero. dialogBuyMore must exist before MakeHeroSkill (through
        /// MakeConvert) and MakeEggBeater, and dialogMessage before MakeAutotap. ui30 and ui50 must
        /// exist before MakeEggBeater.
        /// </summary>
        void MakeWindows()
        {
            // The three dialog shells share one size, 4 by 2.5, at z -7, in front of the windows
            // they are opened from.
            var buyMore = Window("Dialog_BuyMore", null, -7, 4, 2.5f);
            var message = Window("Dialog_Message", null, -7, 4, 2.5f);
            var freeze = Window("Dialog_FreezeTime", null, -7, 4, 2.5f);
            var heroSkill = Window("WindowsHeroSkill", null, -5);
            // The robot window keeps Window's defaults: z -5, 6 by 8.
            var autotap = Window("WindowsAutotap");

            // The second argument becomes IndexNewHero: 1 for the copy the dialogs use, 0 for the
            // copy UI_BtnHero uses.
            newHeroFromDialog = MakeNewHero("WindowsNewHeroDialog", 1);
            newHero = MakeNewHero("WindowsNewHero", 0);
            rewardGold = MakeRewardGold();
            ui30 = MakeUI30();
            ui50 = MakeUI50();
            uiBtnHero = MakeBtnHero();
            dialogBuyMore = MakeDialog(buyMore);
            dialogMessage = MakeDialog(message);
            dialogFreeze = MakeDialog(freeze);
            heroSkillWindow = MakeHeroSkill(heroSkill);
            var robots = MakeAutotap(autotap);
            // Each dialog gets the same hero skill and robot windows, so any of the three can
            // reach them.
            foreach (var d in new[] { dialogBuyMore, dialogMessage, dialogFreeze })
            {
                d._windowsSkill = heroSkillWindow;
                d._windowsAutotap = robots;
            }

            ui.UI_Message = dialogMessage.gameObject;
            ui.UI_FreezeTime = dialogFreeze.gameObject;
            ui.UI_HeroSkillPanel = heroSkillWindow.gameObject;
            ui.UI_Robot = robots.gameObject;
            ui.UI_NotEnough = MakeNotEnough();
            ui.UI_WindowsAds = MakeAds();
            ui.UI_Achivement = MakeAchievement();
            ui.UI_Everday = MakeDailyGift();
            ui.UI_EggBeater = MakeEggBeater();
            ui.UI_BuyGold = MakeBuyGold();
            ui.UI_VIP = MakeVip();
            // UIController keeps _windowsAutoTap as a non-public instance field, so it is set
            // through reflection. GetField returns null if that name is absent, and SetValue would
            // then throw a NullReferenceException.
            typeof(UIController).GetField("_windowsAutoTap", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ui, robots);
            // These two windows are handed to offlineGold and game instead of ui.
            offlineGold.WindowsOffline = MakeOffline();
            game.Dialog_Quit = MakeExit();

            // Runs last, once every window and prefab above exists.
            WireControllers();
        }

        /// <summary>
        /// The dialog's OK and Close buttons sit at x -0.8 and 0.8, inside the 4-wide content box,
        /// which spans -2 to 2. They call OnClickOK and OnClickClose on the DialogController.
        /// </summary>
        DialogController MakeDialog((GameObject root, GameObject content) w)
        {
            var d = w.root.Add<DialogController>();
            d.Content = w.content;
            d.txtMessage = Text("TxtMessage", w.content, 0, 0.4f);
            // All three dialogs point at the one new-hero prefab built with index 1.
            d.UI_NewHero = newHeroFromDialog;
            Button("BtnOK", w.content, -0.8f, -0.7f, d, "OnClickOK", "ui_btn_green_normal");
            Button("BtnClose", w.content, 0.8f, -0.7f, d, "OnClickClose", "ui_btn_red_normal");
            return d;
        }

        /// <summary>
        /// Top to bottom: the header rows run from y 3.3 to 2.1 and the item row sits at 1.6. Eight
        /// skill rows start at 0.8 and step down by 0.45, so the last icon is at -2.35. The soul
        /// bar and the rank-up row share y -3.
        /// </summary>
        WindowsHeroSkill MakeHeroSkill((GameObject root, GameObject content) w)
        {
            var s = w.root.Add<WindowsHeroSkill>();
            var c = s.Popup = w.content;
            s.UI_DialogConvert = MakeConvert(s);
            s.HeroBuffLevel = heroBuffLevel;
            s.StarEffect = starEffect;
            s.UI_Icon_Frame = Sprite("Frame", c, -2, 3, "ui_icon_frame_white");
            s.UI_Head_Icon = Sprite("Head", c, -2, 3, "");
            s.UI_Txt_Name = Text("TxtName", c, 0, 3.3f);
            s.UI_Txt_Level = Text("TxtLevel", c, 0, 3f);
            s.UI_Txt_Damage = Text("TxtDamage", c, 0, 2.7f);
            s.UI_Txt_Dmg_Percent = Text("TxtDmgPercent", c, 1.8f, 2.7f);
            s.UI_Txt_Description = Text("TxtDescription", c, 0, 2.4f);
            // The five stars step 0.4 from x -0.8, giving -0.8, -0.4, 0, 0.4 and 0.8, centred on
            // the window.
            s.UI_Star = Enumerable.Range(0, 5).Select(i => Sprite("Star" + i, c, -0.8f + i * 0.4f, 2.1f, "ui_icon_star_4")).ToArray();
            s.UI_Item_Icon = Sprite("ItemIcon", c, -2, 1.5f, "");
            s.UI_Txt_Item_Name = Text("TxtItemName", c, -0.5f, 1.6f);
            s.UI_Txt_Item_Amount = Text("TxtItemAmount", c, 0.8f, 1.6f);
            s.UI_Txt_Item_Dmg = Text("TxtItemDmg", c, 0.8f, 1.3f);
            // The length 8 matches the eight skills each hero has in
            // HeroProperties.HeroSkillProperty, one row per skill.
            s.UI_Skill_Icon = new tk2dSprite[8];
            s.UI_Skill_Name = new TextMeshPro[8];
            s.UI_Skill_Desc = new TextMeshPro[8];
            for (int i = 0; i < 8; i++)
            {
                // Row i puts its name 0.1 above and its description 0.1 below its icon. For i = 0:
                // name 0.9, icon 0.8, description 0.7.
                s.UI_Skill_Icon[i] = Sprite("SkillIcon" + i, c, -2.4f, 0.8f - i * 0.45f, "");
                // The lock is a child of the icon at its centre, so it follows the icon's
                // position.
                Sprite("Lock", s.UI_Skill_Icon[i].gameObject, 0, 0, "ui_icon_lock");
                s.UI_Skill_Name[i] = Text("TxtSkillName" + i, c, -0.8f, 0.9f - i * 0.45f);
                s.UI_Skill_Desc[i] = Text("TxtSkillDesc" + i, c, 0.6f, 0.7f - i * 0.45f);
            }
            // UI_Soul starts active and UI_Rankup, below, starts inactive. The two rows occupy the
            // same spot at y -3.
            s.UI_Soul = Go("Soul", c, 0, -3);
            s.UI_Soul_Icon = Sprite("SoulIcon", s.UI_Soul, -2, 0, "");
            s.UI_Progress = Clipped("Progress", s.UI_Soul, -0.6f, 0, "ui_progress_bar");
            s.UI_Txt_Jewel = Text("TxtSouls", s.UI_Soul, -0.6f, 0);
            // The upgrade button has no sprite of its own. Its look comes from the Up and Down
            // children, which are stacked at its centre. Program.Look falls back to the first
            // child, Up.
            heroSkillUpgrade = Button("BtnUpgrade", s.UI_Soul, 1.6f, 0, s, "OnClickUpgrade", null);
            s.UI_Upgrade_Up = Sprite("Up", heroSkillUpgrade, 0, 0, "ui_btn_upgrade_star_normal");
            s.UI_Upgrade_Down = Sprite("Down", heroSkillUpgrade, 0, 0, "ui_btn_upgrade_star_activity");
            s.UI_Rankup = Go("Rankup", c, 0, -3, 0, false);
            s.UI_Txt_PriceUpRank = Text("TxtPrice", s.UI_Rankup, -0.6f, 0);
            // The rank-up button sends the same OnClickUpgrade message as the soul-bar button.
            Button("BtnRankUp", s.UI_Rankup, 1.6f, 0, s, "OnClickUpgrade", "ui_btn_rank_up");
            // 2.6, 3.6 places the 0.5 by 0.5 close box near the top-right corner of the 6 by 8
            // window, whose half sizes are 3 and 4.
            heroSkillClose = Button("BtnClose", c, 2.6f, 3.6f, s, "onClickClose", "ui_btn_close", 0.5f, 0.5f);
            return s;
        }

        /// <summary>
        /// At z -6 this window lies between the hero skill window at -5 and the dialogs at -7. It
        /// keeps both the buy-more dialog and the hero skill window as its target, and returns its
        /// root for UI_DialogConvert.
        /// </summary>
        GameObject MakeConvert(WindowsHeroSkill heroSkill)
        {
            var w = Window("WindowsUIConvert", null, -6, 4, 2.5f);
            var v = w.root.Add<WindowsUIConvert>();
            v.Content = w.content;
            v.UI_Dialog = dialogBuyMore.gameObject;
            v.UI_Icon = Sprite("Icon", w.content, -1.4f, 0.6f, "");
            v.UI_Txt_Name = Text("TxtName", w.content, 0, 0.8f);
            v.UI_Txt_Mess = UiText("TxtMessage", w.content, 0, 0.2f);
            v.UI_Icon_Jewel = Sprite("IconJewel", w.content, 1.4f, 0.6f, "ui_icon_diamond").gameObject;
            v.target = heroSkill.gameObject;
            Button("BtnOK", w.content, -0.8f, -0.7f, v, "OnClickOK", "ui_btn_green_normal");
            Button("BtnClose", w.content, 0.8f, -0.7f, v, "OnClickClose", "ui_btn_red_normal");
            return w.root;
        }

        /// <summary>
        /// Three robot cards sit at y 2, 0 and -2. Card i takes labels[i], so the two arrays must
        /// stay in the same order.
        /// </summary>
        WindowsAutotap MakeAutotap((GameObject root, GameObject content) w)
        {
            var a = w.root.Add<WindowsAutotap>();
            a.Content = w.content;
            a.UI_Dialog = dialogMessage.gameObject;
            // The light starts inactive.
            a.Light = Sprite("Light", w.content, 0, 0, "ui_light", false).gameObject;
            a.SpriteUp = new tk2dSprite[3];
            a.SpriteDown = new tk2dSprite[3];
            a.TextMesh = new TextMeshPro[3];
            a.TextTime = new TextMeshPro[3];
            string[] labels = { "Robot: 10 min, 100 diamonds", "Robot: 1 hour, 500 diamonds", "Robot: 10 hours, 1000 diamonds" };
            for (int i = 0; i < 3; i++)
            {
                var card = Go("Robot" + (i + 1), w.content, 0, 2 - i * 2);
                Text("TxtName", card, 0, 0.5f, labels[i]);
                // All three card buttons send OnClickOpen. The last argument, 1, 2 or 3, is the
                // only thing that tells them apart.
                var b = Button("BtnOpen", card, 0, -0.2f, a, "OnClickOpen", null, 1.2f, 0.5f, i + 1);
                a.SpriteUp[i] = Sprite("Up", b, 0, 0, "ui_tavern_btn_free_1");
                a.SpriteDown[i] = Sprite("Down", b, 0, 0, "ui_tavern_btn_free_2");
                a.TextMesh[i] = Text("TxtButton", b, 0, 0);
                // The timer text starts inactive and empty.
                a.TextTime[i] = Text("TxtTime", card, 0, -0.7f, "", false);
            }
            Button("BtnClose", w.content, 2.6f, 3.6f, a, "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return a;
        }

        /// <summary>
        /// Same 4 by 2.5 layout as the dialogs, but at z -6.
        /// </summary>
        GameObject MakeNotEnough()
        {
            var w = Window("WindowsNotEnough", null, -6, 4, 2.5f);
            var n = w.root.Add<WindowsNotEnough>();
            n.Content = w.content;
            n.UI_Txt_Mess = UiText("TxtMessage", w.content, 0, 0.4f);
            Button("BtnOK", w.content, -0.8f, -0.7f, n, "OnClickOK", "ui_btn_green_normal");
            Button("BtnClose", w.content, 0.8f, -0.7f, n, "OnClickClose", "ui_btn_red_normal");
            return w.root;
        }

        /// <summary>
        /// Icon, bonus and message are stacked from y 0.8 down to -0.1. The buttons sit lower, at
        /// -0.9, because the box is 3 high rather than 2.5.
        /// </summary>
        GameObject MakeAds()
        {
            var w = Window("WindowsAds", null, -5, 4, 3);
            var a = w.root.Add<WindowsAds>();
            a.Content = w.content;
            a.Jewel = jewel;
            a.Gold = coin;
            a.Diamond = crystal;
            a._gamecontroller = game;
            a.PlayerScript = player;
            a.SpriteIcon = Sprite("Icon", w.content, 0, 0.8f, "");
            a.txtBonus = Text("TxtBonus", w.content, 0, 0.3f);
            a.txtMess = Text("TxtMessage", w.content, 0, -0.1f, "You found a gift box!");
            Button("BtnOK", w.content, -0.8f, -0.9f, a, "OnClickOK", "ui_btn_green_normal");
            Button("BtnNo", w.content, 0.8f, -0.9f, a, "OnClickNo", "ui_btn_red_normal");
            return w.root;
        }

        /// <summary>
        /// Nine goal rows step 0.75 down from y 3, so the last row is at -3. This fills the 8-high
        /// window between its close button and its bottom edge.
        /// </summary>
        GameObject MakeAchievement()
        {
            var w = Window("WindowsAchivement");
            var a = w.root.Add<WindowsAchivement>();
            a._gamecontroller = game;
            a.Jewel = jewel;
            a.Content = w.content;
            a.TxtDesc = new TextMeshPro[9];
            a.TxtMission = new TextMeshPro[9];
            a.BtnReward = new tk2dSprite[9];
            for (int i = 0; i < 9; i++)
            {
                var row = Go("Goal" + (i + 1), w.content, 0, 3 - i * 0.75f);
                a.TxtDesc[i] = Text("TxtDesc", row, -1.5f, 0);
                a.TxtMission[i] = Text("TxtMission", row, 0.3f, 0);
                // The message name is built from the row number, OnClickAchivement1 to
                // OnClickAchivement9, so each must exist on WindowsAchivement. The button's own
                // tk2dSprite is what BtnReward keeps.
                a.BtnReward[i] = Button("BtnClaim", row, 2, 0, a, "OnClickAchivement" + (i + 1), "ui_btn_disabled").GetComponent<tk2dSprite>();
            }
            Button("BtnClose", w.content, 2.6f, 3.6f, a, "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return w.root;
        }

        /// <summary>
        /// One label per day at x -2.4 + 0.8 i, from -2.4 to 2.4. The order of schedule follows
        /// days, Mon first.
        /// </summary>
        GameObject MakeDailyGift()
        {
            var w = Window("WindowsDailyGift");
            var d = w.root.Add<WindowsDailyGift>();
            d._gamecontroller = game;
            d.Jewel = jewel;
            d.Crystal = crystal;
            d.Content = w.content;
            d.Notifi_DailyGift = notifiDailyGift;
            d.txt = Text("Txt", w.content, 0, 2.5f);
            string[] days = { "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };
            d.schedule = Enumerable.Range(0, 7).Select(i => Text(days[i], w.content, -2.4f + i * 0.8f, 1, days[i]).gameObject).ToArray();
            d.GiftLight = Sprite("GiftLight", w.content, 0, 1, "ui_light").gameObject;
            // Like the upgrade button, BtnAccept has no sprite of its own; its Up and Down
            // children give it its look.
            d.BtnAccept = Button("BtnAccept", w.content, 0, -1, d, "OnClickAccept", null, 1.2f, 0.5f);
            d.AcceptUp = Sprite("Up", d.BtnAccept, 0, 0, "ui_btn_upgrade_star_normal");
            d.AcceptDown = Sprite("Down", d.BtnAccept, 0, 0, "ui_btn_upgrade_star_activity");
            Button("BtnClose", w.content, 2.6f, 3.6f, d, "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return w.root;
        }

        /// <summary>
        /// The egg window reaches the two gift prefabs and the buy-more dialog through its fields,
        /// all built earlier in MakeWindows.
        /// </summary>
        GameObject MakeEggBeater()
        {
            var w = Window("WindowsEggBeater");
            var e = w.root.Add<WindowsEggBeater>();
            e.Content = w.content;
            e.UI30 = ui30;
            e.UI50 = ui50;
            e.UI_Dialog = dialogBuyMore.gameObject;
            Button("Btn30", w.content, -1, 0, e, "OnClick30", "ui_btn_egg_30", 1.2f, 0.8f);
            Text("Txt30", w.content, -1, -0.7f, "1 gift: 30 diamonds");
            Button("Btn500", w.content, 1, 0, e, "OnClick500", "ui_btn_egg_500", 1.2f, 0.8f);
            Text("Txt500", w.content, 1, -0.7f, "10 gifts: 500 diamonds");
            Button("BtnClose", w.content, 2.6f, 3.6f, e, "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return w.root;
        }

        /// <summary>
        /// The root carries both UI_BuyGold and WindowsBank. The close button looks UI_BuyGold up
        /// again because only Content was taken from the Add call.
        /// </summary>
        GameObject MakeBuyGold()
        {
            var w = Window("UI_BuyGold", null, -5, 4, 3);
            w.root.Add<UI_BuyGold>().Content = w.content;
            MakeBank(w.root.Add<WindowsBank>(), w.content, 1.4f);
            // 1.8, 1.3 is the top-right corner of the 4 by 3 box, whose half sizes are 2 and 1.5.
            Button("BtnClose", w.content, 1.8f, 1.3f, w.root.GetComponent<UI_BuyGold>(), "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return w.root;
        }

        /// <summary>
        /// The VIP window uses a UI_BuyGold component only for Content and its close button, with a
        /// fixed text and no bank.
        /// </summary>
        GameObject MakeVip()
        {
            var w = Window("UI_VIP", null, -5, 4, 3);
            var vip = w.root.Add<UI_BuyGold>();
            vip.Content = w.content;
            Text("TxtVip", w.content, 0, 0.5f, "VIP: extra boss fights, more gold and offline rewards");
            Button("BtnClose", w.content, 1.8f, 1.3f, vip, "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return w.root;
        }

        /// <summary>
        /// The three reward buttons all send OnClickRevice with 1, 2 or 3. Only x1 has a sprite of
        /// its own; x2 and x10 take Up and Down children plus a price label.
        /// </summary>
        GameObject MakeOffline()
        {
            var w = Window("WindowsOffline", null, -5, 4, 3);
            var o = w.root.Add<WindowsOffline>();
            o._gamecontroller = game;
            o.Coin = coin;
            o.Content = w.content;
            o.txtGold = Text("TxtGold", w.content, 0, 0.8f);
            Button("BtnX1", w.content, -1.2f, -0.5f, o, "OnClickRevice", "ui_btn_buy_normal", 0.8f, 0.5f, 1);
            var x2 = Button("BtnX2", w.content, 0, -0.5f, o, "OnClickRevice", null, 0.8f, 0.5f, 2);
            o.Up_2 = Sprite("Up", x2, 0, 0, "ui_btn_buy_normal");
            o.Down_2 = Sprite("Down", x2, 0, 0, "ui_btn_buy_activity");
            Text("Txt", x2, 0, 0, "x2: 50 diamonds");
            var x10 = Button("BtnX10", w.content, 1.2f, -0.5f, o, "OnClickRevice", null, 0.8f, 0.5f, 3);
            o.Up_10 = Sprite("Up", x10, 0, 0, "ui_btn_buy_normal");
            o.Down_10 = Sprite("Down", x10, 0, 0, "ui_btn_buy_activity");
            Text("Txt", x10, 0, 0, "x10: 150 diamonds");
            Button("BtnClose", w.content, 1.8f, 1.3f, o, "OnClickClose", "ui_btn_close", 0.5f, 0.5f);
            return w.root;
        }

        /// <summary>
        /// At z -8 the exit window lies in front of every other window built here.
        /// </summary>
        GameObject MakeExit()
        {
            var w = Window("WindowsExit", null, -8, 4, 2);
            // This overrides Content's position from Window, lifting the window by 1. The buttons
            // at -0.4 then end up 0.6 above the root.
            w.content.transform.localPosition = new Vector3(0, 1, 0);
            var e = w.root.Add<WindowsExit>();
            e.Content = w.content;
            Text("TxtQuestion", w.content, 0, 0.4f, "Do you want to quit?");
            Button("BtnYes", w.content, -0.8f, -0.4f, e, "OnClickYes", "ui_btn_green_normal");
            Button("BtnNo", w.content, 0.8f, -0.4f, e, "OnClickNo", "ui_btn_red_normal");
            return w.root;
        }

        /// <summary>The new-hero window prefab: one display per hero and the OK button.</summary>
        GameObject MakeNewHero(string name, int index)
        {
            // The parent is prefabs, so this is a template rather than a window in the scene.
            var w = Window(name, prefabs, -6, 4, 4);
            // Undoes Window's inactive start, unlike the scene windows.
            w.root.SetActive(true);
            var n = w.root.Add<WindowsNewHero>();
            n.IndexNewHero = index;
            Sprite("Light", w.content, 0, 0.5f, "ui_light").gameObject.Add<Rotate>();
            // Display i uses HeroProperties.HeroName[i] as its sprite and Name[i] as its label, so
            // index i is hero id i for all 30. Each display starts inactive.
            n.Heroes = Enumerable.Range(0, 30).Select(i =>
            {
                var h = Sprite("Hero" + i, w.content, 0, 0.5f, HeroProperties.HeroName[i], false).gameObject;
                Text("TxtName", h, 0, -0.8f, "New hero: " + HeroProperties.Name[i]);
                return h;
            }).ToArray();
            // The OK button hangs on the root, not on Content, below the 4-high box.
            Button("BtnNewHero", w.root, 0, -1.5f, n, "OnClickOK", "ui_btn_green_normal");
            return w.root;
        }

        GameObject MakeRewardGold()
        {
            // A template under prefabs, made active like the other prefab windows.
            var w = Window("WindowsRewardGold", prefabs, -6, 4, 3);
            w.root.SetActive(true);
            var r = w.root.Add<WindowsRewardGold>();
            r.Content = w.content;
            r.Jewel = jewel;
            r.Gold = coin;
            r.Diamond = crystal;
            Text("TxtTitle", w.content, 0, 1, "Stage reward! Diamond x50, Crystal x5");
            r.Txt_Gold = Text("TxtGold", w.content, 0, 0.4f);
            Button("BtnOK", w.content, 0, -0.8f, r, "OnClickOK", "ui_btn_green_normal");
            return w.root;
        }

        GameObject MakeUI30()
        {
            var w = Window("WindowsUI30", prefabs, -6, 4, 3);
            w.root.SetActive(true);
            var g = w.root.Add<WindowsUI30>();
            g.Content = w.content;
            g.Jewel = jewel;
            g.Diamond = crystal;
            g.item = Sprite("Item", w.content, 0, 0.5f, "");
            g.number_item = Tk2dText("TxtNumber", w.content, 0, -0.1f);
            Button("BtnOK", w.content, 0, -0.8f, g, "OnClickOK", "ui_btn_green_normal");
            return w.root;
        }

        GameObject MakeUI50()
        {
            // Wider than the other prefab windows, 6 by 3.5, at z -6.
            var w = Window("WindowsUI50", prefabs, -6, 6, 3.5f);
            w.root.SetActive(true);
            var g = w.root.Add<WindowsUI50>();
            g.Content = w.content;
            g.Jewel = jewel;
            g.Diamond = crystal;
            // The slot is built under prefabs, not inside this window, and kept as UI_Item. Its
            // children are item, txt and txtName.
            var slot = Sprite("Slot", prefabs, 0, 0, "ui_icon_frame_white").gameObject;
            Sprite("item", slot, 0, 0, "");
            Tk2dText("txt", slot, 0.3f, -0.3f);
            Text("txtName", slot, 0, -0.45f);
            g.UI_Item = slot;
            g.OK = Button("BtnOK", w.content, 0, -1.5f, g, "OnClickOK", "ui_btn_green_normal");
            // The OK button is created inactive.
            g.OK.SetActive(false);
            return w.root;
        }

        /// <summary>
        /// The hero button is a bare object under prefabs, not a Window. MakeButton makes that same
        /// object the touch target, with a 1 by 1 size.
        /// </summary>
        GameObject MakeBtnHero()
        {
            var go = Go("UI_BtnHero", prefabs, 0, 0, -3);
            var b = go.Add<UI_BtnHero>();
            // newHero must already exist; MakeWindows builds it before this call.
            b.UI_New_Hero = newHero;
            b.SpriteIcon = Sprite("Icon", go, 0, 0, "");
            b.TextHeroName = Text("TxtName", go, 0, -0.5f);
            MakeButton(go, go, "OnClickOpen", 1, 1);
            return go;
        }
    }
}
