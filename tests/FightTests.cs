/*
 * Checks the fight rules end to end by starting a game run from chosen save keys, feeding it
 * commands such as tap, wait with seconds, click with an object path, and show, then matching the
 * printed text and the saved keys. StageHealth and StageGold compute the expected enemy health and
 * gold for a stage, so the asserts follow the numbers instead of hard-coding them. Each test
 * begins with its own run and save, so no state passes between tests. Random outcomes such as
 * criticals and gift bonuses are checked against every case they may take, not one fixed value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Fight jobs: tap, kills and drops, boss, leave and fight boss, freeze, angel, ad warning, rating, special fights.</summary>
    public class FightTests
    {
        /// <summary>
        /// Parses with the invariant culture, so saved values such as "3.9264" read the same on any
        /// machine.
        /// </summary>
        static double Number(string s) => double.Parse(s, CultureInfo.InvariantCulture);
        /// <summary>
        /// Health grows by 1.57 per stage up to stage 156 and by 1.17 per stage after it; for
        /// example stage 5 gives 18.5 × 1.57^5 ≈ 176.47, shown as "176 HP".
        /// </summary>
        static double StageHealth(int stage) => 18.5 * Math.Pow(1.57, Math.Min(stage, 156)) * Math.Pow(1.17, Math.Max(stage - 156, 0));
        /// <summary>
        /// The gold share rises by 0.00045 per stage and stops at stage 150 (0.0875); stage 5 gives
        /// 176.47 × 0.02225 ≈ 3.926.
        /// </summary>
        static double StageGold(int stage) => StageHealth(stage) * (0.02 + 0.00045 * Math.Min(stage, 150));

        [Fact]
        public void TapHitsTheEnemyAndShowsTheDamage()
        {
            using var run = GameRun.Played();
            var output = run.Play("tap", "show");
            // One tap of damage 1 leaves "10 HP" and a damage popup reading 1.
            Assert.Equal("10 HP", GameRun.Text(output, "TxtHealth"));
            Assert.Equal("1", GameRun.Text(output, "HP_1(Clone)"));
            Assert.Equal("1", run.Save["TapCount"]);
        }

        [Fact]
        public void CriticalTapsMultiplyTheDamage()
        {
            using var run = GameRun.Played();
            // 120 taps give many rolls, so both a normal hit and a critical hit are expected to
            // show up.
            var output = run.Play(Enumerable.Repeat(new[] { "tap", "show" }, 120).SelectMany(c => c).ToArray());
            // Collects each damage popup's number from the output, one per show.
            var hits = Regex.Matches(output, @"^text HP_1\(Clone\): (\d+)$", RegexOptions.Multiline).Select(m => int.Parse(m.Groups[1].Value)).ToList();
            Assert.Contains(1, hits);
            // With damage 1 a normal hit shows 1 and a critical shows 4 to 11, so 2, 3 or anything
            // above 11 must never appear.
            Assert.Contains(hits, h => h >= 4 && h <= 11);
            Assert.DoesNotContain(hits, h => h > 11 || h == 2 || h == 3);
        }

        [Fact]
        public void AKillAdvancesTheWaveAndItsDropsAddUpToTheStageGold()
        {
            // Level 100 kills a stage 5 enemy with one tap, so a single tap ends wave 1.
            using var run = GameRun.Played(("Stage", "5"), ("PlayerLevel", "100"));
            var output = run.Play("tap", "wait 0.6", "show", "wait 4");
            Assert.Equal("2/10", GameRun.Text(output, "TxtWave"));
            // The next enemy starts at full stage health, so the round of StageHealth(5) is
            // expected, 176 HP.
            Assert.Equal(Math.Round(StageHealth(5)) + " HP", GameRun.Text(output, "TxtHealth"));
            Assert.Equal("1", run.Save["MonsterKilled"]);
            // The drops are collected during the 4 s wait, and their sum must equal StageGold(5)
            // to six places.
            Assert.Equal(StageGold(5), Number(run.Save["Gold"]), 6);

            // A VIP's gold bonus counts from the launch on, not only from the next stage.
            using var vip = GameRun.Played(("Stage", "5"), ("PlayerLevel", "100"), ("Vip", "1"), ("VipProperty", "1,0,2,1,1"));
            vip.Play("tap", "wait 5");
            // With the VIP keys set, the same kill pays twice StageGold(5).
            Assert.Equal(2 * StageGold(5), Number(vip.Save["Gold"]), 6);
        }

        [Fact]
        public void TheBossComesAtWaveTenAndItsKillAdvancesTheStage()
        {
            // Wave 9 means the tap's kill brings the wave 10 boss.
            using var run = GameRun.Played(("Stage", "4"), ("Wave", "9"), ("PlayerLevel", "100"));
            var output = run.Play("tap", "wait 0.5", "show", "tap", "wait 0.3", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("text SceneBossText(Clone)/Txt: BOSS BATTLE", shows[1]);
            Assert.Contains("text HUD/UI_Boss/UI_Time: 29.4", shows[1]);
            // The boss has ten times the stage health, shown in thousands: 112.40 × 10 = 1124.0,
            // then 1.124, rounded to "1.12K HP".
            Assert.Contains(Math.Round(StageHealth(4) * 10 / 1000, 2) + "K HP", shows[1]);
            // Killing the boss with the second tap moves to stage 5, wave 1.
            Assert.Contains("text HUD/UI_Scene/TxtStage: 5", shows[2]);
            Assert.Contains("text HUD/UI_Scene/TxtWave: 1/10", shows[2]);
            Assert.Contains("text SceneUnlockBg(Clone)/Txt: NEW SCENE UNLOCKED", shows[2]);
            Assert.Equal("5", run.Save["Stage"]);
            Assert.Equal("1", run.Save["BossKilled"]);
        }

        [Fact]
        public void EveryTenthStagePaysTheRewardWindowAndOtherStagesDoNot()
        {
            using var tenth = GameRun.Played(("Stage", "9"), ("Wave", "10"), ("PlayerLevel", "100"));
            // The boss kill on stage 9 reaches stage 10, which opens the reward window that is
            // then confirmed.
            var output = tenth.Play("tap", "wait 0.5", "show", "click WindowsRewardGold(Clone)/Content/BtnOK", "click WindowsRewardGold(Clone)/Content/BtnOK", "wait 4");
            // The window shows five times StageGold(10): 1683.3 × 0.0245 ≈ 41.24, times 5 ≈ 206.
            Assert.Equal("Gold x" + Math.Round(StageGold(10) * 5), GameRun.Text(output, "TxtGold"));
            // The window's 10 x 5 jewels and 5 crystals, on top of the boss's 5 jewels and 5 to 7 crystals.
            Assert.Equal("55", tenth.Save["Jewel"]);
            Assert.InRange(Number(tenth.Save["Diamond"]), 10, 12);
            // Saved gold is six stage golds: the window's five plus one.
            Assert.Equal(StageGold(10) * 6, Number(tenth.Save["Gold"]), 6);

            // The same boss kill on stage 10 reaches stage 11, which must open neither the reward
            // window nor the new scene banner.
            using var eleventh = GameRun.Played(("Stage", "10"), ("Wave", "10"), ("PlayerLevel", "100"));
            output = eleventh.Play("tap", "wait 0.5", "show");
            Assert.DoesNotContain("WindowsRewardGold", output);
            Assert.DoesNotContain("SceneUnlockBg", output);
            Assert.Equal("11", eleventh.Save["Stage"]);
        }

        [Fact]
        public void LeavingTheBossGoesEndlessUntilTheBossIsFoughtAgainAndTheTimerLeavesByItself()
        {
            using var run = GameRun.Played(("Stage", "4"), ("Wave", "9"), ("PlayerLevel", "100"));
            // The tap brings the boss, LeaveBoss drops back below it, FightBoss calls it again,
            // and the final 30 s wait lets its timer run out.
            var output = run.Play("tap", "wait 1", "click LeaveBoss", "wait 1", "tap", "wait 1", "show",
                "click FightBoss", "wait 1", "show", "wait 30", "show");
            var shows = GameRun.Shows(output);
            // After leaving, the wave stays at 9/10 and only the FightBoss button shows, with no
            // timer.
            Assert.Contains("TxtWave: 9/10", shows[1]);
            Assert.Contains("button HUD/UI_Boss/FightBoss", shows[1]);
            Assert.DoesNotContain("UI_Time", shows[1]);
            // About 1 s into the renewed fight, the timer may read 28.x or 29.x depending on frame
            // timing.
            Assert.Matches("text HUD/UI_Boss/UI_Time: 2[89]", shows[2]);
            Assert.Contains("button HUD/UI_Boss/LeaveBoss", shows[2]);
            Assert.Contains("TxtWave: 9/10", shows[3]);
            Assert.Contains("button HUD/UI_Boss/FightBoss", shows[3]);
            Assert.DoesNotContain("UI_Time", shows[3]);
            Assert.Equal("1", run.Save["MonsterKilled"]);
            // The stage stays 4, since the boss was never killed.
            Assert.Equal("4", run.Save["Stage"]);
        }

        [Fact]
        public void FreezingTheBossTimerCostsAHundredJewels()
        {
            using var rich = GameRun.Played(("Stage", "4"), ("Wave", "9"), ("PlayerLevel", "100"), ("Jewel", "150"));
            // The first show holds the price dialog, the second the timer just after paying, and
            // the third the timer 2 s later.
            var output = rich.Play("tap", "wait 1", "click BtnFreeze", "wait 0.5", "show", "click Dialog_FreezeTime/Content/BtnOK", "wait 0.1", "show", "wait 2", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("text Dialog_FreezeTime/Content/TxtMessage: You need 100 Diamond to freeze BOSS", shows[1]);
            var frozen = GameRun.Text(shows[2], "UI_Time");
            // A frozen timer reads the same after 2 s, and 150 jewels less the price of 100 leaves
            // 50.
            Assert.Equal(frozen, GameRun.Text(shows[3], "UI_Time"));
            Assert.Equal("50", GameRun.Text(shows[3], "TxtJewel"));

            using var poor = GameRun.Played(("Stage", "4"), ("Wave", "9"), ("PlayerLevel", "100"), ("Jewel", "99"));
            output = poor.Play("tap", "wait 1", "click BtnFreeze", "wait 0.5", "click Dialog_FreezeTime/Content/BtnOK", "wait 0.1", "show", "wait 2", "show");
            shows = GameRun.Shows(output);
            // With 99 jewels confirming does nothing: the timer keeps falling by more than 1.5
            // over the 2 s wait and the jewels stay 99.
            Assert.True(Number(GameRun.Text(shows[2], "UI_Time")) < Number(GameRun.Text(shows[1], "UI_Time")) - 1.5);
            Assert.Equal("99", GameRun.Text(shows[2], "TxtJewel"));
        }

        /// <summary>
        /// After 59 s it clicks the angel once a second for 32 s, so a click lands whenever the
        /// angel shows in that span; then it waits, shows, confirms the ads window twice, waits and
        /// shows again.
        /// </summary>
        static string[] CatchTheAngel() =>
            new[] { "wait 59" }.Concat(Enumerable.Repeat(new[] { "wait 1", "click Angel(Clone)" }, 32).SelectMany(c => c))
                .Concat(new[] { "wait 3", "show", "click WindowsAds/Content/BtnOK", "click WindowsAds/Content/BtnOK", "wait 4", "show" }).ToArray();

        [Fact]
        public void TheAngelDropsAGiftBoxWhoseVideoBonusIsPaid()
        {
            using var run = GameRun.Played(("Stage", "10"));
            var output = run.Play(CatchTheAngel());
            Assert.Contains("text WindowsAds/Content/TxtMessage: Watch a short video to receive the bonus?", output);
            // Confirming the ads window must show the rewarded video before the congratulation
            // popup; carriage returns are removed so the line breaks match.
            Assert.Contains("> click WindowsAds/Content/BtnOK\n[ad] rewarded video shown\n[popup] Congratulations", output.Replace("\r", ""));
            Assert.Equal("1", run.Save["TapAngel"]);
            var bonus = GameRun.Text(output, "TxtBonus");
            // Only the text after the last show is checked, so the balances are read after the
            // bonus was paid.
            var after = output.Substring(output.LastIndexOf("> show"));
            // Each possible bonus is checked in the balance it names; gold bonuses must equal the
            // gold shown.
            if (bonus == "Bonus: 30 Diamonds") Assert.Equal("30", GameRun.Text(after, "TxtJewel"));
            else if (bonus == "Bonus: 20 Crystals") Assert.Equal("20", GameRun.Text(after, "TxtDiamond"));
            else if (bonus.StartsWith("Bonus: 5 Souls")) Assert.Contains("5", run.Save["HeroSoul"].Split(','));
            else Assert.Equal(bonus.Substring("Bonus: ".Length), GameRun.Text(after, "TxtGold"));
        }

        [Fact]
        public void WithNoAdReadyTheGiftPaysTheSmallerBonusItShows()
        {
            using var run = GameRun.Played(("Stage", "10"));
            // AdFill "0" leaves no ad ready, so no ad line may appear.
            run.AdFill = "0";
            var output = run.Play(CatchTheAngel());
            Assert.DoesNotContain("[ad]", output);
            var bonus = GameRun.Text(output, "TxtBonus");
            var after = output.Substring(output.LastIndexOf("> show"));
            // Without the video the offers shrink, 3 jewels instead of 30 and 1 crystal instead of
            // 20, and an active skill bonus pays no gold, so gold stays 0.
            if (bonus == "Bonus: 3 Diamonds") Assert.Equal("3", GameRun.Text(after, "TxtJewel"));
            else if (bonus == "Bonus: 1 Crystals") Assert.Equal("1", GameRun.Text(after, "TxtDiamond"));
            else if (bonus == "Bonus: Active Skill") Assert.Equal("0", GameRun.Text(after, "TxtGold"));
            else Assert.Equal(bonus.Substring("Bonus: ".Length), GameRun.Text(after, "TxtGold"));
        }

        [Fact]
        public void TheAdWarningCountsDownThenShowsAnInterstitial()
        {
            // The boss kill on stage 7 reaches stage 8, one of the warned stages listed below.
            using var run = GameRun.Played(("Stage", "7"), ("Wave", "10"), ("PlayerLevel", "100"));
            var output = run.Play("tap", "wait 0.6", "show", "wait 1", "show", "wait 6");
            var shows = GameRun.Shows(output);
            // The countdown starts at 5 and reads 4 one second later.
            Assert.Contains("TxtAdCD: ADS 5", shows[1]);
            Assert.Contains("TxtAdCD: ADS 4", shows[2]);
            Assert.Contains("[ad] interstitial shown", shows[2]);
        }

        [Theory]
        [InlineData(4, false)]
        [InlineData(8, true)]
        [InlineData(9, false)]
        [InlineData(33, true)]
        [InlineData(34, false)]
        [InlineData(62, true)]
        public void AdWarningsComeOnTheirStages(int stage, bool warned)
        {
            // Starting at the stage before with wave 10, one tap kills the boss and reaches the
            // given stage; level 600 is enough for that even on stage 61.
            using var run = GameRun.Played(("Stage", (stage - 1).ToString()), ("Wave", "10"), ("PlayerLevel", "600"));
            var output = run.Play("tap", "wait 0.6", "show");
            Assert.Equal(stage.ToString(), run.Save["Stage"]);
            // Stages 8, 33 and 62 show the warning, and their neighbours 4, 9 and 34 do not.
            Assert.Equal(warned, output.Contains("TxtAdCD: ADS 5"));
        }

        [Theory]
        [InlineData(10, "0", true)]
        [InlineData(15, "0", true)]
        [InlineData(5, "0", false)]
        [InlineData(10, "1", false)]
        public void TheRatingPromptComesEveryFifthStageFromTenUntilRated(int stage, string rated, bool prompted)
        {
            // Rate "1" marks the game as rated, and no prompt may appear even on stage 10.
            using var run = GameRun.Played(("Stage", (stage - 1).ToString()), ("Wave", "10"), ("PlayerLevel", "100"), ("Rate", rated));
            var output = run.Play("tap", "wait 0.2");
            Assert.Equal(prompted, output.Contains("[rate] "));
        }

        [Fact]
        public void ASpecialBossFightWinsSoulsOrFailsWhenTimeRunsOut()
        {
            using var win = GameRun.Played(("PlayerLevel", "250"));
            // The special boss is reached through the slider's third tab; one tap wins the fight,
            // and the 4 s wait lets the result settle.
            var output = win.Play("click BtnSlider", "wait 0.5", "click Tab3", "wait 0.5", "click Boss2/BtnFight", "wait 0.2", "show", "tap", "wait 0.3", "show", "wait 4");
            var shows = GameRun.Shows(output);
            Assert.Contains("text SceneSpcBg(Clone)/Txt: SPECIAL BOSS", shows[1]);
            Assert.Contains("button HUD/UI_Boss/LeaveScp", shows[1]);
            // During the special fight the stage counter is hidden and LeaveScp replaces the stage
            // boss buttons.
            Assert.DoesNotContain("TxtStage", shows[1]);
            Assert.Contains("text SceneSpcFinish(Clone)/Txt: VICTORY! +5 souls", shows[2]);
            Assert.Contains("TxtStage: 1", shows[2]);
            // The five souls land in the second entry of the soul list.
            Assert.StartsWith("0,5,0,", win.Save["HeroSoul"]);
            Assert.Equal("2", win.Save["BossFight"]);

            // Begun during the stage boss, the fight still lasts its 30 s.
            using var loss = GameRun.Played(("Stage", "4"), ("Wave", "9"), ("PlayerLevel", "100"));
            // Special fight 1 starts during the stage boss and must still run its full 30 s.
            output = loss.Play("tap", "wait 1", "click BtnSlider", "wait 0.5", "click Tab3", "wait 0.5", "click Boss1/BtnFight",
                "wait 29.5", "show", "wait 0.7", "show");
            shows = GameRun.Shows(output);
            // After 29.5 s only 0.4 s remains and the fight is not lost yet; 0.7 s more ends it in
            // defeat.
            Assert.Contains("text HUD/UI_Boss/UI_Time: 0.4", shows[1]);
            Assert.DoesNotContain("DEFEAT", shows[1]);
            Assert.Contains("text SceneSpcFailure(Clone)/Txt: DEFEAT", shows[2]);
            // After the defeat the stage fight comes back at wave 9/10.
            Assert.Equal("9/10", GameRun.Text(output, "TxtWave"));

            using var leave = GameRun.Played();
            output = leave.Play("click BtnSlider", "wait 0.5", "click Tab3", "wait 0.5", "click Boss1/BtnFight", "wait 1", "click LeaveScp", "wait 0.5", "show");
            // Leaving the special fight removes the LeaveScp button and returns to wave 1/10.
            Assert.DoesNotContain("LeaveScp", output.Substring(output.LastIndexOf("> show")));
            Assert.Equal("1/10", GameRun.Text(output, "TxtWave"));
        }

        [Fact]
        public void TheDailyBossFightsResetOnceADay()
        {
            using var run = GameRun.Played();
            run.Play("click BtnSlider", "wait 0.5", "click Tab3", "wait 0.5", "click Boss1/BtnFight", "wait 1", "click LeaveScp", "wait 0.5");
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab3", "wait 0.5", "show");
            // One daily fight was used, so 2 of 3 remain.
            Assert.Equal("Remaining: 2 (VIP0: +0)", GameRun.Text(output, "TxtRemaining"));

            // Sets DaySave to a day number that always differs from today's: day 100 gives 101,
            // day 365 gives 1, and day 366 gives 2.
            run.Set(("DaySave", (DateTime.Now.DayOfYear % 365 + 1).ToString()));
            output = run.Play("click BtnSlider", "wait 0.5", "click Tab3", "wait 0.5", "show");
            // A saved day that differs from today restores all three fights.
            Assert.Equal("Remaining: 3 (VIP0: +0)", GameRun.Text(output, "TxtRemaining"));
        }
    }
}
