/*
 * Each test runs the game from a fresh or prepared save and checks the shell around play: the
 * splash and loading, saving on first launch and on quit, the tutorial's button locks, the quit
 * question, settings and their URLs, the order of pooled sounds, log lines, badges, the slider's
 * tabs and the splash tips. Most tests read snapshots split by GameRun.Shows or single texts read
 * with GameRun.Text. The last test calls MicrosoftBridge directly, with no game process.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Shell jobs: start, save and load, tutorial, exit, settings, audio, log viewer, badges, slider and tabs, effects.</summary>
    public class ShellTests
    {
        /// <summary>
        /// Builds a list of one command repeated, used for runs of taps.
        /// </summary>
        static string[] Repeat(string command, int times) => Enumerable.Repeat(command, times).ToArray();

        [Fact]
        public void StartGoesThroughLoadingIntoGamePlayAndShowsTheHud()
        {
            using var run = new GameRun();
            // At 2.9 seconds only the splash has printed: its loading text plus the ads and
            // Facebook start lines, with no HUD. By 3.2 seconds the HUD shows a new game's stage
            // 1, wave 1/10 and zero balances.
            var output = run.Launch("wait 2.9", "show", "wait 0.3", "show");
            var splash = output.Substring(0, output.LastIndexOf("> show"));
            Assert.Contains("text Splash/TxtLoading: Loading...", splash);
            Assert.DoesNotContain("TxtStage", splash);
            Assert.Contains("[ads] started", splash);
            Assert.Contains("[facebook] initialised", splash);
            Assert.Equal("1", GameRun.Text(output, "TxtStage"));
            Assert.Equal("1/10", GameRun.Text(output, "TxtWave"));
            Assert.Equal("0", GameRun.Text(output, "TxtGold"));
            Assert.Equal("0", GameRun.Text(output, "TxtJewel"));
            Assert.Equal("0", GameRun.Text(output, "TxtDiamond"));
            Assert.Equal("Tap Damage: 1", GameRun.Text(output, "TxtTapDamage"));
            Assert.Equal("DPS: 0", GameRun.Text(output, "TxtDPS"));
        }

        [Fact]
        public void BackKeyOnTheSplashQuits()
        {
            using var run = new GameRun();
            // Escape one second into the splash ends the process at once, so "[quit]" is the last
            // output and the later wait and show never run. The first save has already been
            // written by then.
            var output = run.Launch("wait 1", "key escape", "wait 5", "show");
            Assert.EndsWith("> key escape\n[quit]\n", output.Replace("\r", ""));
            Assert.Equal("1", run.Save["FirstSave"]);
        }

        [Fact]
        public void FirstLaunchSavesTheDefaultsAndALaterLaunchLoadsWhatWasSaved()
        {
            using var run = new GameRun();
            // A launch with no commands only starts and quits, and that alone writes the default
            // save.
            run.Launch();
            Assert.Equal("1", run.Save["FirstSave"]);
            Assert.Equal("1", run.Save["TutorialIndex"]);
            Assert.Equal("1", run.Save["Stage"]);

            // Dismiss the tutorial bubble and kill the first monster (11 HP, 1 damage a tap).
            run.Play(new[] { "tap", "wait 1" }.Concat(Repeat("tap", 12)).Concat(new[] { "wait 4" }).ToArray());
            // After the kill the save holds wave 2 and 6 gold, and the next launch shows both.
            Assert.Equal("2", run.Save["Wave"]);
            Assert.Equal("6", run.Save["Gold"]);

            var output = run.Play("show");
            Assert.Equal("2/10", GameRun.Text(output, "TxtWave"));
            Assert.Equal("6", GameRun.Text(output, "TxtGold"));
        }

        [Fact]
        public void TutorialLeadsAFirstLaunchThroughItsThirteenSteps()
        {
            using var run = new GameRun();
            // The commands walk the thirteen steps in turn: a first kill, a tap upgrade, hiring
            // and levelling hero 0, its ultimate, a boss fight, taking the offered hero, and
            // buying its first star. The waits let each step finish. At the end TutorialIndex is
            // 14, hero 0 is unlocked with one star, and the final snapshot shows no locked button.
            var commands = new[] { "wait 0.6", "show", "tap", "wait 1" }.Concat(Repeat("tap", 12)).Concat(new[] { "wait 4", "show", "click BtnUpgradePlayer", "wait 1" })
                .Concat(Repeat("tap", 14)).Concat(new[] { "wait 4", "click Tab1", "wait 1", "click Hero0/BtnUpgrade", "wait 1" })
                .Concat(Repeat("tap", 8)).Concat(new[] { "wait 4", "click Tab1", "wait 1", "click Hero0/BtnUpgrade", "wait 12",
                    "click Hero0(Clone)/Ultimate", "wait 3" })
                .Concat(Repeat("tap", 60)).Concat(new[] { "wait 2" }).Concat(Repeat("tap", 30))
                .Concat(new[] { "wait 3", "click UI_BtnHero(Clone)", "wait 1", "click BtnNewHero", "wait 1", "click Tab1", "wait 1",
                    "click Hero0/BtnIcon", "wait 1", "click WindowsHeroSkill/Content/Soul/BtnUpgrade", "wait 1",
                    "click WindowsHeroSkill/Content/BtnClose", "wait 1", "show" });
            var output = run.Play(commands.ToArray());

            Assert.Contains("text Battlefield/TalkShow/Content/TalkBox/TxtTalk: Welcome", output);
            // While a step points at a button, the others are locked.
            var stepTwo = output.Substring(output.IndexOf("> tap"), output.IndexOf("> click BtnUpgradePlayer") - output.IndexOf("> tap"));
            Assert.Contains("button HUD/BtnAchievement [ui_btn_achievement] (cannot be pressed)", stepTwo);
            Assert.Matches("button .*/BtnUpgradePlayer \\[[a-z_]+\\]\n", stepTwo.Replace("\r", ""));
            Assert.DoesNotContain("cannot be pressed now", output);
            Assert.DoesNotContain("(cannot be pressed)", output.Substring(output.LastIndexOf("> show")));

            Assert.Equal("14", run.Save["TutorialIndex"]);
            Assert.StartsWith("1,", run.Save["HeroUnlock"]);
            Assert.StartsWith("1,", run.Save["HeroStarArmyRank"]);
        }

        [Fact]
        public void BackKeyAsksBeforeQuittingAndYesQuitsAndSaves()
        {
            using var run = GameRun.Played();
            // Both No and a tap close the question. Yes quits at once, so the trailing show never
            // prints, and the saved tap count of 1 shows that the quit wrote the save.
            var output = run.Play("key escape", "show", "click BtnNo", "wait 1", "show",
                "key escape", "wait 0.5", "tap", "wait 0.5", "show", "key escape", "wait 0.5", "click BtnYes", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Do you want to quit?", shows[1]);
            Assert.DoesNotContain("Do you want to quit?", shows[2]);
            Assert.DoesNotContain("Do you want to quit?", shows[3]);
            Assert.EndsWith("> click BtnYes\n[quit]\n", output.Replace("\r", ""));
            Assert.Equal("1", run.Save["TapCount"]);
        }

        [Fact]
        public void SettingsGearShowsAudioRateAndFacebook()
        {
            using var run = GameRun.Played();
            var output = run.Play("click BtnSetting", "wait 1", "show", "click BtnAudio", "show", "click BtnRate", "click BtnFacebook", "tap",
                "click BtnSetting", "wait 1", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("button HUD/Options/BtnAudio [ui_btn_sound_a]", shows[1]);
            Assert.Contains("button HUD/Options/BtnAudio [ui_btn_sound_c]", shows[2]);
            // With the audio off, no sound plays any more.
            Assert.DoesNotContain("[sound]", shows[2] + shows[3]);
            Assert.Contains("> click BtnRate\n[url] market://", output.Replace("\r", ""));
            Assert.Contains("[url] fb://profile/", output);
            Assert.Contains("[url] https://www.facebook.com/", output);
            Assert.DoesNotContain("BtnAudio", shows[3]);
            Assert.Equal("1", run.Save["Rate"]);
        }

        [Fact]
        public void SoundsPlayThroughThePool()
        {
            using var run = GameRun.Played();
            // The five taps play one button click and then numbered attack sounds that wrap from 4
            // back to 1. The achievement button then plays a click and a window-open sound.
            var output = run.Play("tap", "tap", "tap", "tap", "tap", "click BtnAchievement");
            var sounds = Regex.Matches(output, @"\[sound\] (\S+)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "effect_click_btn", "effect_player_attack_1", "effect_player_attack_2", "effect_player_attack_3",
                "effect_player_attack_4", "effect_player_attack_1", "effect_click_btn", "effect_open_windows" }, sounds);
        }

        [Fact]
        public void LogViewerShowsTheGameLog()
        {
            // At player level 100, one tap finishes wave 10 of stage 7, and the game prints its
            // "Show Ads" log line.
            using var run = GameRun.Played(("Stage", "7"), ("Wave", "10"), ("PlayerLevel", "100"));
            var output = run.Play("tap", "wait 1");
            Assert.Contains("[log] Show Ads", output);
        }

        [Fact]
        public void BadgesFollowWhatCanBeBoughtOrClaimed()
        {
            // Stage 10 leaves an achievement to claim and 10 gold makes an upgrade affordable, so
            // both badges show. After the purchase only the achievement badge is left.
            using var run = GameRun.Played(("Gold", "10"), ("Stage", "10"));
            var output = run.Play("show", "click BtnSlider", "wait 1", "click BtnUpgradePlayer", "wait 1", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("text HUD/BtnAchievement/NotifiAchieve: !", shows[1]);
            Assert.Contains("text SliderAnchor/Slider/BtnSlider/NotifiSlider: !", shows[1]);
            // Ten gold buys one level (5.8), and what is left buys nothing.
            Assert.Contains("NotifiAchieve: !", shows[2]);
            Assert.DoesNotContain("NotifiSlider", shows[2]);
            Assert.DoesNotContain("Tab0/Notifi", shows[2]);
        }

        [Fact]
        public void SliderOpensAndClosesAndItsTabsSwitch()
        {
            using var run = GameRun.Played();
            // Opening the slider shows the player tab, Tab3 switches to the boss tab, and
            // BtnSlider closes it. The shop button then opens the slider straight at Tab4, with a
            // gold offer.
            var output = run.Play("show", "click BtnSlider", "wait 1", "show", "click Tab3", "wait 0.5", "show",
                "click BtnSlider", "wait 0.5", "show", "click BtnShop", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.DoesNotContain("PlayerTab", shows[1]);
            Assert.Contains("text SliderAnchor/Slider/PlayerTab/UIPlayer/TxtLevel: Lv. 1", shows[2]);
            Assert.Contains("text SliderAnchor/Slider/BossTab/TxtRemaining: Remaining: 3 (VIP0: +0)", shows[3]);
            Assert.DoesNotContain("PlayerTab", shows[3]);
            Assert.DoesNotContain("BossTab", shows[4]);
            Assert.Contains("text SliderAnchor/Slider/ShopTab/Offer/TxtGoldChange: Get 2.96K Gold", shows[5]);
            Assert.Contains("button SliderAnchor/Slider/Tabs/Tab4 [ui_btn_bg_b]", shows[5]);
        }

        [Fact]
        public void SplashTipsStepWithEachTouch()
        {
            using var run = new GameRun();
            // Each touch on the splash moves to the next tip, and after four touches no tip is
            // shown.
            var output = run.Launch("wait 1", "tap", "show", "tap", "show", "tap", "tap", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("text Tips/Tip1:", shows[1]);
            Assert.Contains("text Tips/Tip2:", shows[2]);
            Assert.DoesNotContain("Tips/", shows[3]);
        }

        [Fact]
        public void OpenMarketRaisesMarketOpenedForItsHandlers()
        {
            // The first call runs with no handler attached and must pass. The handler is detached
            // after the second call, so it counts exactly one raise, with a null sender and null
            // arguments.
            MicrosoftBridge.OpenMarket();
            int raised = 0;
            EventHandler handler = (sender, args) => { Assert.Null(sender); Assert.Null(args); raised++; };
            MicrosoftBridge.MarketOpened += handler;
            MicrosoftBridge.OpenMarket();
            MicrosoftBridge.MarketOpened -= handler;
            Assert.Equal(1, raised);
        }
    }
}
