/*
 * These xUnit tests play scripted commands (click, wait, show) against the game and check the shop
 * and reward screens. Each test seeds save values with GameRun.Played and plays a script. It then
 * splits the output at every show with GameRun.Shows and reads those snapshots, single texts via
 * GameRun.Text, or the stored values in run.Save. One test calls Play.Program.Run directly, with
 * the store switched to paying and the save file passed through an environment variable, and
 * restores both afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Shop and reward jobs: egg beater, bank and store, buy gold and VIP, tavern, weekday gift, achievements, offline gold.</summary>
    public class ShopTests
    {
        /// <summary>
        /// Parses with the invariant culture so that a saved value such as 7577.6 reads the same on
        /// any machine locale.
        /// </summary>
        static double Number(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        [Fact]
        public void TheEggBeaterSellsAGiftForThirtyAndATenSlotPackForFiveHundred()
        {
            // Starts with 530 jewels: 30 for the gift plus 500 for the pack, so both buys can go
            // through.
            using var run = GameRun.Played(("Jewel", "530"));
            // OK is pressed twice in each window, as an impatient player does.
            var output = run.Play("click BtnEggBeater", "wait 0.5", "click Btn30", "wait 0.5", "show", "click WindowsUI30(Clone)/Content/BtnOK",
                "click WindowsUI30(Clone)/Content/BtnOK", "wait 4", "show", "click Btn500", "wait 2", "show", "click WindowsUI50(Clone)/Content/BtnOK",
                "click WindowsUI50(Clone)/Content/BtnOK", "wait 4", "show");
            // The test reads the first show as shows[1], the second as shows[2], and so on.
            var shows = GameRun.Shows(output);
            int gift = int.Parse(GameRun.Text(shows[1], "WindowsUI30(Clone)/Content/TxtNumber"));
            Assert.Contains("TxtJewel: 500", shows[1]);
            // OK pays the gift (jewels, crystals or souls) and opens the egg beater again.
            Assert.Contains("WindowsEggBeater/Content/Btn30", shows[2]);
            // Subtracting 500 leaves only what the gift added, because shows[1] already showed 500
            // jewels after the 30 was paid.
            int jewels = int.Parse(GameRun.Text(shows[2], "TxtJewel")) - 500, crystals = int.Parse(GameRun.Text(shows[2], "TxtDiamond"));
            // If the gift paid jewels or crystals, their sum equals the gift. If it paid souls,
            // both are 0, so only the second candidate, 0 + 0 + gift, can match.
            Assert.Contains(gift, new[] { jewels + crystals, jewels + crystals + gift });
            // Souls from the gift are counted here so the soul total in the HeroSoul assertion
            // below can include them.
            int giftSouls = jewels + crystals == 0 ? gift : 0;

            // The pack shows its ten slots, then OK pays every one of them.
            var slots = Regex.Matches(shows[3], @"Slot\(Clone\)/txt: (\d+)\s+text \S+/txtName: ([\w ]+)")
                .Select(m => (n: int.Parse(m.Groups[1].Value), what: m.Groups[2].Value)).ToList();
            // The pattern captures each slot's count and name. Those pairs drive the per-currency
            // totals below.
            Assert.Equal(10, slots.Count);
            Assert.Contains("button WindowsUI50(Clone)/Content/BtnOK", shows[3]);
            Assert.Contains("WindowsEggBeater/Content/Btn500", shows[4]);
            // The 500 paid for the pack cancels the 500 jewels held after the gift, so the jewel
            // count becomes the gift's jewels plus the pack's Diamond slots. The shown TxtJewel is
            // the jewel count, while TxtDiamond counts crystals.
            Assert.Equal((jewels + slots.Where(s => s.what == "Diamond").Sum(s => s.n)).ToString(), GameRun.Text(shows[4], "TxtJewel"));
            Assert.Equal((crystals + slots.Where(s => s.what == "Crystal").Sum(s => s.n)).ToString(), GameRun.Text(shows[4], "TxtDiamond"));
            // Any slot that is not Diamond, Crystal or a Relic counts as hero souls. The sum
            // covers every comma-separated entry of HeroSoul.
            Assert.Equal(giftSouls + slots.Where(s => s.what != "Diamond" && s.what != "Crystal" && !s.what.EndsWith("Relic")).Sum(s => s.n),
                run.Save["HeroSoul"].Split(',').Sum(int.Parse));
            // Slots whose names end in Relic go into the HeroItem entries instead.
            Assert.Equal(slots.Where(s => s.what.EndsWith("Relic")).Sum(s => s.n), run.Save["HeroItem"].Split(',').Sum(int.Parse));
        }

        [Fact]
        public void ShortOfJewelsTheEggBeaterOffersToBuyMore()
        {
            // 29 jewels is one short of the 30 the gift costs.
            using var run = GameRun.Played(("Jewel", "29"));
            var output = run.Play("click BtnEggBeater", "wait 0.5", "click Btn30", "wait 0.5", "show", "click Dialog_BuyMore/Content/BtnOK", "wait 1", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Dialog_BuyMore/Content/TxtMessage: Not enough diamond. Are you buy more diamond?", shows[1]);
            Assert.DoesNotContain("WindowsEggBeater", shows[1]);
            Assert.Contains("button SliderAnchor/Slider/Tabs/Tab4 [ui_btn_bg_b]", shows[2]);
            // Declining to pay leaves the jewel count untouched.
            Assert.Equal("29", run.Save["Jewel"]);
        }

        [Fact]
        public void TheBankChangesJewelsToGoldOrCrystalsAndItsPacksAskTheStore()
        {
            using var run = GameRun.Played(("Jewel", "250"), ("Stage", "3"));
            var output = run.Play("click BtnBuyGold", "wait 0.5", "show", "click UI_BuyGold/Content/BtnChange1", "wait 4",
                "click UI_BuyGold/Content/BtnChange2", "wait 4", "click UI_BuyGold/Content/BtnChange1", "wait 0.5", "click UI_BuyGold/Content/BtnClose", "wait 0.5",
                "show", "click BtnShop", "wait 0.5", "click Buy180Diamond", "wait 4", "show");
            var shows = GameRun.Shows(output);
            // Worked value: 2.96 × 1000 × 1.6² = 7577.6, which the window shows as "Get 7.58K
            // Gold" after dividing by 1000 and rounding to two places.
            double offer = 2.96 * 1000 * Math.Pow(1.6, 2);
            Assert.Contains("UI_BuyGold/Content/Offer/TxtGoldChange: Get " + Math.Round(offer / 1000, 2) + "K Gold", shows[1]);
            Assert.DoesNotContain("UI_BuyGold", shows[2]);
            // The two paid changes take 200 of the 250 jewels, giving the offered gold and 30
            // crystals.
            Assert.Contains("TxtDiamond: 30", shows[2]);
            Assert.Equal(offer, Number(run.Save["Gold"]), 6);
            // The third change finds only 50 jewels: nothing is paid.
            Assert.Equal("50", run.Save["Jewel"]);
            // Outside the store-paying switch, the 540-diamond purchase is logged as not paid, and
            // the jewels stay at 50.
            Assert.Matches(@"\[store\] \S+\.540diamond: not paid", output);
            Assert.Contains("TxtJewel: 50", shows[3]);
        }

        [Fact]
        public void AStorePurchaseThatIsPaidPaysItsJewels()
        {
            using var installed = GameRun.Played(("Jewel", "0"));
            var save = installed.SaveFile;
            var output = new StringWriter();
            AppStore.PayForTest(true);
            // Points the game at the save file that GameRun.Played prepared, so installed.Save can
            // read what this run stored.
            Environment.SetEnvironmentVariable("GAME_SAVE_FILE", save);
            try
            {
                Play.Program.Run(new StringReader("wait 3.1\nclick BtnShop\nwait 0.5\nclick Buy180Diamond\nwait 4\nshow\n"), output);
            }
            finally
            {
                AppStore.PayForTest(false);
                Environment.SetEnvironmentVariable("GAME_SAVE_FILE", null);
            }
            // Starting from 0 jewels, a paid 540 purchase must appear both on screen and in the
            // save.
            Assert.Matches(@"\[store\] \S+\.540diamond: paid", output.ToString());
            Assert.Equal("540", GameRun.Text(output.ToString(), "TxtJewel"));
            Assert.Equal("540", installed.Save["Jewel"]);
        }

        [Fact]
        public void BuyGoldAndVipWindowsOpenAndClose()
        {
            using var run = GameRun.Played();
            var output = run.Play("click BtnBuyGold", "wait 0.5", "show", "click UI_BuyGold/Content/BtnClose", "wait 0.5",
                "click BtnVIP", "wait 0.5", "show", "click UI_VIP/Content/BtnClose", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("button UI_BuyGold/Content/BtnChange1", shows[1]);
            Assert.DoesNotContain("UI_BuyGold", shows[2]);
            Assert.Contains("text UI_VIP/Content/TxtVip:", shows[2]);
            Assert.DoesNotContain("UI_VIP", shows[3]);
        }

        [Fact]
        public void TheTavernGivesAFreeHeroEveryThreeHoursAndShowsTheDialogWhileLocked()
        {
            using var run = GameRun.Played(("NormalTime", "0"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab2", "wait 0.5", "show", "click BtnNormal", "wait 0.5", "show",
                "click BtnNewHero", "wait 0.5", "click BtnSlider", "wait 0.5", "click Tab2", "wait 0.5", "click BtnNormal", "wait 0.5", "show",
                "click Dialog_Message/Content/BtnOK", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            // A NormalTime of 0 makes the free hero ready at once, which the "!" marks.
            Assert.Contains("TavernTab/BtnNormal/Notifi: !", shows[1]);
            // The special chest counts down from six hours. A few seconds have already passed,
            // hence the trailing "5".
            Assert.Contains("TavernTab/BtnSpecial/TxtTime: 05 : 59 : 5", shows[1]);
            var hero = Regex.Match(shows[2], @"WindowsNewHero\(Clone\)/Content/Hero(\d+)/TxtName").Groups[1].Value;
            Assert.InRange(int.Parse(hero), 0, 9);
            // The drawn hero index selects its entry in the comma-separated HeroUnlock list, which
            // becomes "1".
            Assert.Equal("1", run.Save["HeroUnlock"].Split(',')[int.Parse(hero)]);
            Assert.Contains("Dialog_Message/Content/TxtMessage: You need 80 Diamond to unlock one heroes", shows[3]);
            // After the free draw, the normal timer restarts at three hours, so the second press
            // only shows the locked dialog.
            Assert.Contains("TavernTab/BtnNormal/TxtTime: 02 : 59 : 5", shows[3]);
            // Pressing OK in the dialog opens the dialog's hero window with one of Hero0 to Hero2.
            Assert.Matches(@"WindowsNewHeroDialog\(Clone\)/Content/Hero[012]/TxtName", shows[4]);
        }

        [Fact]
        public void TheSpecialChestOffersHeroesElevenToThirty()
        {
            using var run = GameRun.Played(("SpecialTime", "0"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab2", "wait 0.5", "click BtnSpecial", "wait 0.5", "show");
            var hero = Regex.Match(output, @"WindowsNewHero\(Clone\)/Content/Hero(\d+)/TxtName").Groups[1].Value;
            // Indexes are zero-based, so 10 to 29 are heroes eleven to thirty.
            Assert.InRange(int.Parse(hero), 10, 29);
            // 21600 seconds is six hours. The ten-second margin allows for the time spent playing
            // the script.
            Assert.InRange(int.Parse(run.Save["SpecialTime"]), 21590, 21600);
        }

        [Fact]
        public void TheWeekdayGiftPaysTodaysRewardOnceADay()
        {
            using var run = GameRun.Played();
            var output = run.Play("click BtnDailyGift", "wait 0.5", "show", "click BtnAccept", "wait 4", "show");
            var shows = GameRun.Shows(output);
            var today = DateTime.Now.DayOfWeek;
            Assert.Contains("WindowsDailyGift/Content/Txt: Today: " + today + " | Reward:", shows[1]);
            Assert.Contains("WindowsDailyGift/Content/BtnAccept [ui_btn_upgrade_star_disable] (cannot be pressed)", shows[2]);
            // The save keeps the day of the month, not the weekday.
            Assert.Equal(DateTime.Now.Day.ToString(), run.Save["day"]);
            switch (today)
            {
                case DayOfWeek.Monday: Assert.Equal("50", run.Save["Jewel"]); break;
                case DayOfWeek.Tuesday: Assert.Equal("10", run.Save["Diamond"]); break;
                case DayOfWeek.Wednesday: Assert.Equal("100", run.Save["Jewel"]); break;
                case DayOfWeek.Friday: Assert.Equal("20", run.Save["Diamond"]); break;
                case DayOfWeek.Saturday: Assert.Equal("200", run.Save["Jewel"]); break;
                // Thursday and Sunday fall here and pay five hero souls in total.
                default: Assert.Equal(5, run.Save["HeroSoul"].Split(',').Sum(int.Parse)); break;
            }

            // A second visit on the same day still finds Accept disabled.
            output = run.Play("click BtnDailyGift", "wait 0.5", "show");
            Assert.Contains("WindowsDailyGift/Content/BtnAccept [ui_btn_upgrade_star_disable] (cannot be pressed)", output);
        }

        [Fact]
        public void ClaimingAnAchievementPaysTenJewelsAndRaisesTheGoal()
        {
            using var run = GameRun.Played(("Stage", "10"));
            var output = run.Play("click BtnAchievement", "wait 0.5", "show", "click Goal1/BtnClaim", "wait 4", "show", "click Goal1/BtnClaim", "wait 4", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Goal1/TxtDesc: Complete level", shows[1]);
            Assert.Contains("Goal1/TxtMission: 10 / 10", shows[1]);
            Assert.Contains("Goal1/BtnClaim [ui_btn_green_normal]", shows[1]);
            // Claiming at 10 of 10 pays 10 jewels and moves the goal to 20.
            Assert.Contains("Goal1/TxtMission: 10 / 20", shows[2]);
            Assert.Contains("TxtJewel: 10", shows[2]);
            // Not reached again: a second claim pays nothing.
            Assert.Contains("TxtJewel: 10", shows[3]);
            // The first entry of the Achivement list is Goal1's target.
            Assert.StartsWith("20,", run.Save["Achivement"]);
        }

        [Fact]
        public void GoalsGrowByTheirOwnRules()
        {
            using var run = GameRun.Played(("MonsterKilled", "10"), ("Gold", "1000"), ("TapCount", "1000"));
            run.Play("click BtnAchievement", "wait 0.5", "click Goal2/BtnClaim", "click Goal4/BtnClaim", "click Goal5/BtnClaim", "wait 4");
            // Entries 2, 4 and 5 are the claimed goals, now at 30, 2000 and 10000. The remaining
            // entries are as the other goals stand.
            Assert.Equal("10,30,10,2000,10000,1000,10,100,10", run.Save["Achivement"]);
        }

        /// <summary>
        /// Stores a time the given minutes in the past as DateTime.ToBinary text, which keeps both
        /// the ticks and the DateTimeKind.
        /// </summary>
        static (string, string) AwayFor(double minutes) => ("OfflineGold", DateTime.Now.AddMinutes(-minutes).ToBinary().ToString());

        [Fact]
        public void AfterAnHourAwayTheOfflineGoldPaysEveryWholeMinute()
        {
            using var run = GameRun.Played(("Jewel", "0"));
            run.Set(AwayFor(65.5));
            var output = run.Play("wait 1.5", "show", "click BtnRevice", "wait 0.5", "show", "click BtnX1", "click BtnX1", "wait 4", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("button HUD/OfflineGold/BtnRevice", shows[1]);
            // 65.5 minutes away pays 65 whole minutes, giving 650 gold.
            Assert.Contains("WindowsOffline/Content/TxtGold: 650", shows[2]);
            // BtnX1 is clicked twice, but the gold is paid only once and the button disappears.
            Assert.Contains("TxtGold: 650", shows[3]);
            Assert.DoesNotContain("BtnRevice", shows[3]);
        }

        [Theory]
        [InlineData("BtnX2", 50, 1300, 0)]
        [InlineData("BtnX10", 150, 6500, 0)]
        [InlineData("BtnX10", 149, 0, 149)]
        public void TheOfflineGoldDoublesForFiftyJewelsAndTimesTenForAHundredAndFifty(string button, int jewels, int gold, int left)
        {
            using var run = GameRun.Played(("Jewel", jewels.ToString()));
            run.Set(AwayFor(65.5));
            run.Play("wait 1.5", "click BtnRevice", "wait 0.5", "click " + button, "wait 4");
            // X2 costs 50 jewels for 1300 gold, and X10 costs 150 jewels for 6500 gold. With 149
            // jewels, X10 pays nothing and keeps all the jewels.
            Assert.Equal(gold, Number(run.Save["Gold"]), 6);
            Assert.Equal(left.ToString(), run.Save["Jewel"]);
        }

        [Fact]
        public void LessThanAMinuteAwayOffersNothing()
        {
            using var run = GameRun.Played();
            run.Set(AwayFor(0.5));
            var output = run.Play("wait 1.5", "show");
            // Half a minute rounds down to no whole minute, so no offline button appears.
            Assert.DoesNotContain("BtnRevice", output);
        }
    }
}
