/*
 * Each test starts a played game from a save that sets gold, jewels, levels or skin state, drives
 * the player upgrade, skin, skill and robot controls by name, and checks the printed snapshots and
 * the saved values. Tap damage follows level × 1.05^level, and several expected numbers are built
 * from that formula. Jewels pay for skin levels, skill resets and robots. Skin and skill saves are
 * six-entry lists, one entry per skin.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Player jobs: tap damage upgrade, skins, active skills, auto-tap robots.</summary>
    public class PlayerTests
    {

        [Fact]
        public void GoldBuysATapDamageLevel()
        {
            // Ten gold buys level 2 for about 5.8, leaving 4 on show, and the upgrade sound prints
            // right after the click. Level 2 gives 2 × 1.05² ≈ 2.2, shown as 2.
            using var run = GameRun.Played(("Gold", "10"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click BtnUpgradePlayer", "wait 0.1", "show", "click BtnUpgradePlayer", "wait 0.1", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("> click BtnUpgradePlayer\n[sound] effect_hero_upgrade", output.Replace("\r", ""));
            Assert.Contains("UIPlayer/TxtLevel: Lv. 2", shows[1]);
            Assert.Contains("TxtTapDamage: Tap Damage: 2", shows[1]);
            Assert.Contains("TxtGold: 4", shows[1]);
            // What is left does not buy the next level.
            Assert.Contains("UIPlayer/TxtLevel: Lv. 2", shows[2]);
            Assert.Equal("2", run.Save["PlayerLevel"]);
        }

        [Fact]
        public void TapDamageAndItsPriceGrowWithTheLevel()
        {
            // At level 40, damage is 40 × 1.05^40 ≈ 281.6, shown as 282. The price is 5 × 1.159^40
            // ≈ 1829, shown as 1.83K. The increase is the damage at level 41 minus the damage at
            // level 40, about 303.1 − 281.6, so +21 Dmg.
            using var run = GameRun.Played(("PlayerLevel", "40"));
            var output = run.Play("click BtnSlider", "wait 0.5", "show");
            Assert.Equal("Damage: " + Math.Round(40 * Math.Pow(1.05, 40)), GameRun.Text(output, "UIPlayer/TxtDamage"));
            Assert.Equal(Math.Round(5 * Math.Pow(1.159, 40) / 1000, 2) + "K", GameRun.Text(output, "BtnUpgradePlayer/TxtPrice"));
            Assert.Equal("+" + Math.Round(41 * Math.Pow(1.05, 41) - 40 * Math.Pow(1.05, 40)) + " Dmg", GameRun.Text(output, "BtnUpgradePlayer/TxtIncrease"));
        }

        [Fact]
        public void SkinsUnlockWithGoldAndUpgradeWithJewels()
        {
            // With stage 5 and 20000 gold, the first click unlocks skin 1, leaving 7.1K gold, and
            // shows a 10-jewel price. The second click spends 10 of the 15 jewels for level 2 and
            // x20 damage. Skill 1 is then fired after the slider is closed again.
            using var run = GameRun.Played(("Gold", "20000"), ("Jewel", "15"), ("Stage", "5"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Skin1/BtnUpgrade", "wait 0.1", "show", "click Skin1/BtnUpgrade", "wait 0.1", "show",
                "click Skin1/BtnUpgrade", "wait 0.1", "show", "click BtnSlider", "wait 0.5", "click Skill1", "wait 0.3", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Skin1/TxtLevel: Lv. 1", shows[1]);
            Assert.Contains("TxtGold: 7.1K", shows[1]);
            Assert.Contains("Skin1/BtnUpgrade/Price/TxtPrice: 10", shows[1]);
            Assert.Contains("Skin1/TxtLevel: Lv. 2", shows[2]);
            Assert.Contains("Skin1/TxtDes: Make damage x20", shows[2]);
            Assert.Contains("TxtJewel: 5", shows[2]);
            // Five jewels do not buy the 20-jewel level.
            Assert.Contains("Skin1/TxtLevel: Lv. 2", shows[3]);
            Assert.StartsWith("1,0,", run.Save["PlayerSkinUnlock"]);
            // The skill hits x20 on the level-1 tap of 1.05.
            Assert.Contains("HP_1(Clone): 21", shows[4]);
        }

        [Fact]
        public void SkinUpgradesStopAtLevelTen()
        {
            // From level 9, only 2560 jewels are spent over both clicks: the first reaches level
            // 10, and from there the increase label reads MAX.
            using var run = GameRun.Played(("PlayerSkinUnlock", "1,0,0,0,0,0"), ("PlayerSkinLevel", "9,0,0,0,0,0"), ("Jewel", "10000"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Skin1/BtnUpgrade", "wait 0.1", "click Skin1/BtnUpgrade", "wait 0.1", "show");
            Assert.Equal("Lv. 10", GameRun.Text(output, "Skin1/TxtLevel"));
            Assert.Equal("MAX", GameRun.Text(output, "Skin1/BtnUpgrade/TxtIncrease"));
            Assert.Equal((10000 - 2560).ToString(), run.Save["Jewel"]);
        }

        [Fact]
        public void ASkillRunsThenCoolsDownAndItsResetIsPaid()
        {
            // Skill 1's timer reads 00:10 at once and 09:5x three seconds later. A touch during
            // the cooldown offers a reset for 10 jewels. After its confirmations the timer is
            // gone, 10 of the 20 jewels remain, and the first saved skill time is 0.
            using var run = GameRun.Played(("PlayerSkinUnlock", "1,0,0,0,0,0"), ("Jewel", "20"));
            var output = run.Play("click Skill1", "show", "wait 3", "show", "click Skill1", "wait 0.5", "show",
                "click WindowsNotEnough/Content/BtnOK", "click WindowsNotEnough/Content/BtnOK", "wait 1.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Skill1/Load/TxtTime: 00:10", shows[1]);
            Assert.Contains("Skill1/Load/TxtTime: 09:5", shows[2]);
            Assert.Contains("WindowsNotEnough/Content/TxtMessage: Reset all skills with 10", shows[3]);
            Assert.DoesNotContain("Skill1/Load", shows[4]);
            Assert.Contains("TxtJewel: 10", shows[4]);
            Assert.StartsWith("0,", run.Save["PlayerSkinTime"]);
        }

        [Fact]
        public void LockedSkillsAskForTheUpgradeAndShortJewelsLeadToTheShop()
        {
            // A saved time of 300 keeps skill 1 cooling down. Touching locked skill 2 asks for an
            // upgrade, and its OK opens the player tab at skin 2. With only 5 jewels, the reset's
            // OK opens the shop tab instead and spends nothing.
            using var run = GameRun.Played(("PlayerSkinUnlock", "1,0,0,0,0,0"), ("PlayerSkinTime", "300,0,0,0,0,0"), ("Jewel", "5"));
            var output = run.Play("click Skill2", "wait 0.5", "show", "click Dialog_Message/Content/BtnOK", "wait 1", "show",
                "click BtnSlider", "wait 0.5", "click Skill1", "wait 0.5", "click WindowsNotEnough/Content/BtnOK", "wait 1", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Dialog_Message/Content/TxtMessage: You want to Upgrade Your Skill?", shows[1]);
            Assert.Contains("button SliderAnchor/Slider/Tabs/Tab0 [ui_btn_bg_b]", shows[2]);
            Assert.Contains("PlayerTab/Skin2/TxtName", shows[2]);
            Assert.Contains("button SliderAnchor/Slider/Tabs/Tab4 [ui_btn_bg_b]", shows[3]);
            Assert.Contains("TxtJewel: 5", shows[3]);
        }

        [Fact]
        public void TapDamageSkillRaisesTheDamageForThirtySecondsAndCoolsDownAnHour()
        {
            // At level 100, tap damage is 100 × 1.05^100 ≈ 13150, shown as 13.15K. Skill 5 raises
            // it by 5% to 13.81K for 30 seconds. Thirty-one seconds after the touch it is back to
            // 13.15K, with the cooldown showing 59:5x of an hour.
            using var run = GameRun.Played(("PlayerSkinUnlock", "0,0,0,0,1,0"), ("PlayerLevel", "100"));
            var output = run.Play("show", "click Skill5", "wait 1", "show", "wait 30", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Tap Damage: 13.15K", shows[1]);
            Assert.Contains("Tap Damage: 13.81K", shows[2]);
            Assert.Matches("Skill5/Load/TxtTime: 00:2[89]", shows[2]);
            Assert.Contains("Tap Damage: 13.15K", shows[3]);
            Assert.Contains("Skill5/Load/TxtTime: 59:5", shows[3]);
        }

        [Fact]
        public void ARobotAttacksByItselfPausesContinuesAndAsksBeforeAnother()
        {
            using var run = GameRun.Played(("Jewel", "700"));
            // Robot 1 costs 100 of the 700 jewels and runs about ten minutes. Opening robot 2
            // while robot 1 is paused asks first, and the OKs buy it for 500 more, reset robot 1
            // to OPEN and start an hour that counts down to 00:59:49 ten seconds later.
            var output = run.Play("click BtnRobot", "wait 0.5", "click Robot1/BtnOpen", "wait 2", "show",
                "click Robot1/BtnOpen", "wait 2", "show", "click Robot1/BtnOpen", "wait 0.5", "click Robot2/BtnOpen", "wait 0.5", "show",
                "click Dialog_Message/Content/BtnOK", "click Dialog_Message/Content/BtnOK", "wait 0.5", "show", "wait 10", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Robot1/BtnOpen/TxtButton: PAUSE", shows[1]);
            Assert.Contains("HUD/UI_AutoTime: 00:09:5", shows[1]);
            Assert.Contains("TxtJewel: 600", shows[1]);
            // shows[0] holds everything before the first snapshot, so its last "> wait 2" is the
            // wait right after robot 1 opened; the next check looks at the wait after the pause.
            Assert.Contains("[sound] effect_player_attack", shows[0].Substring(shows[0].LastIndexOf("> wait 2")));
            Assert.Contains("Robot1/BtnOpen/TxtButton: CONTINUE", shows[2]);
            Assert.DoesNotContain("effect_player_attack", shows[1].Substring(shows[1].IndexOf("> wait 2")));
            Assert.Contains("Dialog_Message/Content/TxtMessage: Other Robot is working. Do you want open this?", shows[3]);
            Assert.Contains("Robot2/BtnOpen/TxtButton: PAUSE", shows[4]);
            Assert.Contains("Robot1/BtnOpen/TxtButton: OPEN", shows[4]);
            Assert.Contains("HUD/UI_AutoTime: 00:59:59", shows[4]);
            Assert.Contains("TxtJewel: 100", shows[4]);
            Assert.Contains("HUD/UI_AutoTime: 00:59:49", shows[5]);
        }

        [Fact]
        public void ARobotRaisesTheStageGoldAndItsCountdownEndsIt()
        {
            // The expected stage gold is 18.5 × 1.57^10 × (0.02 + 0.00045 × 10). Robot 1
            // multiplies it by 1.05, and the reward window shows five times the result.
            using var bonus = GameRun.Played(("Stage", "9"), ("Wave", "10"), ("PlayerLevel", "100"), ("Jewel", "100"));
            var output = bonus.Play("click BtnRobot", "wait 0.5", "click Robot1/BtnOpen", "wait 0.3", "show");
            double stageGold = 18.5 * Math.Pow(1.57, 10) * (0.02 + 0.00045 * 10);
            Assert.Equal("Gold x" + Math.Round(stageGold * 1.05f * 5), GameRun.Text(output, "WindowsRewardGold(Clone)/Content/TxtGold"));

            // A robot bought over another brings its own bonus, not both.
            using var swap = GameRun.Played(("Stage", "9"), ("Wave", "10"), ("PlayerLevel", "10"), ("Jewel", "600"));
            output = swap.Play("click BtnRobot", "wait 0.5", "click Robot1/BtnOpen", "wait 0.5", "click Robot2/BtnOpen", "wait 0.5",
                "click Dialog_Message/Content/BtnOK", "wait 10", "show");
            Assert.Equal("Gold x" + Math.Round(stageGold * 1.1f * 5), GameRun.Text(output, "WindowsRewardGold(Clone)/Content/TxtGold"));

            // The timer starts at 00:00:0x. Once it runs out, it disappears, no attack sound
            // follows in the last second, and isAuto is saved as 0.
            using var ending = GameRun.Played(("AutoTime", "2,0,0"), ("isAuto", "1"));
            output = ending.Play("show", "wait 3", "show", "wait 1");
            var shows = GameRun.Shows(output);
            Assert.Contains("HUD/UI_AutoTime: 00:00:0", shows[1]);
            Assert.DoesNotContain("UI_AutoTime", shows[2]);
            Assert.DoesNotContain("effect_player_attack", output.Substring(output.LastIndexOf("> wait 1")));
            Assert.Equal("0", ending.Save["isAuto"]);
        }
    }
}
