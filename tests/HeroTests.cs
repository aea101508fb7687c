/*
 * Each test builds a save through GameRun, plays a scripted run of commands in a fresh game
 * process, and checks hero behaviour in the printed `show` snapshots and in the save file
 * afterwards. Hero save values are comma-separated lists of 30 entries indexed by hero, built by
 * One, and WithHero puts an unlocked level-1 hero on top of a played save. Waits count from the
 * end of the 3.1-second splash that Play adds, so a wait of 99 means 99 seconds of play.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Hero jobs: heroes fight, ultimates, hero rows, the hero skill window, hero unlock by bosses.</summary>
    public class HeroTests
    {
        static readonly string Zeros = string.Join(",", Enumerable.Repeat("0", 30));

        /// <summary>A save value for the 30 heroes: the given hero has the value, the others 0.</summary>
        static string One(int hero, string value) => string.Join(",", Enumerable.Range(0, 30).Select(i => i == hero ? value : "0"));

        /// <summary>
        /// The hero gets unlock 1 and level 1, so it fights from the start; the extra pairs come
        /// later in the list and Set applies them in order, so they can override these two.
        /// </summary>
        static GameRun WithHero(int hero, params (string, string)[] more) =>
            GameRun.Played(new[] { ("HeroUnlock", One(hero, "1")), ("HeroLevel", One(hero, "1")) }.Concat(more).ToArray());

        /// <summary>
        /// Melee hero 0 lands its first hit between 5.1 and 5.5 seconds, taking the monster from 11
        /// to 10 HP and popping a damage number of 1. Ranged hero 7 has done no damage at 5.4
        /// seconds, and the wave counter has moved from 1/10 to 2/10 by 6.9 seconds.
        /// </summary>
        [Fact]
        public void HeroesAttackEveryFiveSecondsMeleeAtOnceRangedOnContact()
        {
            using var melee = WithHero(0);
            var shows = GameRun.Shows(melee.Play("wait 5.1", "show", "wait 0.4", "show"));
            Assert.Contains("TxtHealth: 11 HP", shows[1]);
            Assert.Contains("TxtHealth: 10 HP", shows[2]);
            Assert.Contains("text HP_2(Clone): 1", shows[2]);

            using var ranged = WithHero(7);
            shows = GameRun.Shows(ranged.Play("wait 5.4", "show", "wait 1.5", "show"));
            Assert.Contains("TxtHealth: 11 HP", shows[1]);
            Assert.Contains("TxtWave: 1/10", shows[1]);
            Assert.Contains("TxtWave: 2/10", shows[2]);
        }

        /// <summary>
        /// Twenty attacks at one every five seconds take 100 seconds, so the ultimate button is
        /// absent at 99 seconds and present at 102, with the hero's voice. Touching the button
        /// hides it, and the ultimate's damage number, 2, appears within 0.9 seconds.
        /// </summary>
        [Fact]
        public void AfterTwentyAttacksTheUltimateShowsAndItsTouchPlaysIt()
        {
            using var run = WithHero(0, ("Stage", "20"));
            var shows = GameRun.Shows(run.Play("wait 99", "show", "wait 3", "show", "click Hero0(Clone)/Ultimate", "wait 0.9", "show"));
            Assert.DoesNotContain("/Ultimate", shows[1]);
            Assert.Contains("Hero0(Clone)/Ultimate [ui_icon_ultimate]", shows[2]);
            Assert.Contains("[sound] voice_skill_Zeus", shows[2]);
            Assert.DoesNotContain("/Ultimate", shows[3]);
            Assert.Contains("text HP_2(Clone): 2", shows[3]);
        }

        /// <summary>
        /// Hero 3's ultimate shows its damage, 210, 0.6 seconds after the touch. Hero 11's shows
        /// nothing at 0.6 seconds and 7.41M by 1.8 seconds, once its projectile arrives.
        /// </summary>
        [Fact]
        public void UltimatesHitDirectlyOrThroughTheirProjectile()
        {
            using var direct = WithHero(3, ("Stage", "20"));
            var shows = GameRun.Shows(direct.Play("wait 102", "click Hero3(Clone)/Ultimate", "wait 0.6", "show"));
            Assert.Contains("text HP_2(Clone): 210", shows[1]);

            using var thrown = WithHero(11, ("Stage", "30"));
            shows = GameRun.Shows(thrown.Play("wait 102", "click Hero11(Clone)/Ultimate", "wait 0.6", "show", "wait 1.2", "show"));
            Assert.DoesNotContain("HP_2(Clone)", shows[1]);
            Assert.Contains("text HP_2(Clone): 7.41M", shows[2]);
        }

        /// <summary>
        /// Ten souls for hero 1 fill the 10/10 price that unlocks the row. After both upgrade
        /// clicks, the one crystal and 50 of the 100 gold are spent. At level 1 the hero deals 5
        /// damage every five seconds, which the HUD shows as DPS 1.
        /// </summary>
        [Fact]
        public void HeroRowsUnlockWithSoulsAndLevelUpForACrystalAndGold()
        {
            using var run = GameRun.Played(("HeroSoul", One(1, "10")), ("Diamond", "1"), ("Gold", "100"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab1", "wait 0.5", "show", "click Hero1/BtnUpgrade", "wait 0.5",
                "click BtnSlider", "wait 0.5", "click Tab1", "wait 0.5", "show", "click Hero1/BtnUpgrade", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Hero1/BtnUpgrade/TxtDiamondPrice: 10/10", shows[1]);
            Assert.Contains("Hero1/TxtName: Admiral Lv. 1", shows[2]);
            Assert.Contains("Hero1/TxtDamage: Dmg: 5", shows[2]);
            Assert.Contains("Hero1/TxtNext: Next: +5", shows[2]);
            Assert.Contains("Hero1/BtnUpgrade/TxtGoldPrice: 50", shows[2]);
            Assert.Contains("TxtDPS: DPS: 1", shows[2]);
            Assert.Contains("Hero1/TxtName: Admiral Lv. 2", shows[3]);
            Assert.Contains("TxtGold: 50", shows[3]);
            Assert.Contains("TxtDiamond: 0", shows[3]);
            Assert.Equal(One(1, "1"), run.Save["HeroUnlock"]);
        }

        /// <summary>
        /// At level 9, hero 0 shows 10 damage and a locked slot labelled LV 10. The crystal and
        /// gold pay for the one level-up between the two snapshots.
        /// </summary>
        [Fact]
        public void SkillSlotsOpenAtTheirLevelsAndAddTheirBonus()
        {
            using var run = GameRun.Played(("HeroUnlock", One(0, "1")), ("HeroLevel", One(0, "9")), ("Diamond", "1"), ("Gold", "100"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab1", "wait 0.5", "show", "click Hero0/BtnUpgrade", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("Hero0/TxtDamage: Dmg: 10", shows[1]);
            Assert.Contains("Hero0/Skills/SkillSlot(Clone)/Lock/TxtLevel: LV 10", shows[1]);
            // Level 10 opens the first skill, this hero's damage +50%, and shows the next slot's level.
            Assert.Contains("Hero0/TxtDamage: Dmg: 16", shows[2]);
            Assert.Contains("Hero0/Skills/SkillSlot(Clone)/Lock/TxtLevel: LV 25", shows[2]);

            // The last slot opens at the top level, 999: hero 3's eighth skill is its damage +50%.
            using var top = GameRun.Played(("HeroUnlock", One(3, "1")), ("HeroLevel", One(3, "998")), ("Diamond", "1"), ("Gold", "1e300"));
            // Gold of 1e300 covers the last level's price. Once level 999 opens the eighth slot,
            // no lock label reading LV 999 is left.
            shows = GameRun.Shows(top.Play("click BtnSlider", "wait 0.5", "click Tab1", "wait 0.5", "click Hero3/BtnUpgrade", "wait 0.5", "show"));
            Assert.Contains("Hero3/TxtName: OmniKnight Lv. 999", shows[1]);
            Assert.Contains("Hero3/TxtDamage: Dmg: 19.97CC", shows[1]);
            Assert.DoesNotContain("LV 999", shows[1]);
        }

        /// <summary>
        /// The first star costs the one soul held (1/1) and adds 20% damage. The second star needs
        /// 2 souls with none left, so the convert window offers them for 20 jewels, and its OK
        /// spends all 20. The saved star count stays 1 because the second click only opened the
        /// window.
        /// </summary>
        [Fact]
        public void TheHeroSkillWindowBuysStarsWithSoulsAndConvertsJewelsWhenSoulsAreShort()
        {
            using var run = WithHero(0, ("HeroSoul", One(0, "1")), ("Jewel", "20"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab1", "wait 0.5", "click Hero0/BtnIcon", "wait 0.5", "show",
                "click WindowsHeroSkill/Content/Soul/BtnUpgrade", "wait 0.3", "click WindowsHeroSkill/Content/Soul/BtnUpgrade", "wait 0.5", "show",
                "click WindowsUIConvert/Content/BtnOK", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("WindowsHeroSkill/Content/TxtName: Zeus", shows[1]);
            Assert.Contains("WindowsHeroSkill/Content/Soul/TxtSouls: 1/1", shows[1]);
            Assert.Contains("WindowsHeroSkill/Content/TxtDmgPercent: +20% Damage", shows[2]);
            Assert.Contains("WindowsHeroSkill/Content/Soul/TxtSouls: 0/2", shows[2]);
            Assert.Contains("WindowsUIConvert/Content/TxtMessage: Buy 2<sprite=21> with 20<sprite=14> Do you want continue?", shows[2]);
            Assert.Contains("WindowsHeroSkill/Content/Soul/TxtSouls: 2/2", shows[3]);
            Assert.Contains("TxtJewel: 0", shows[3]);
            Assert.Equal(One(0, "1"), run.Save["HeroStarArmyRank"]);
        }

        [Fact]
        public void TheFifthStarWaitsForARankUpPaidInJewels()
        {
            // With four stars and five souls, one upgrade buys the fifth star. The soul button
            // then hides and a rank-up price of 50 jewels shows. Ranking up spends all 50, resets
            // the next star to 0/2 souls, turns the icon frame green and saves hero 0's army rank
            // as 2.
            using var run = WithHero(0, ("HeroSoul", One(0, "5")), ("HeroStarArmyRank", One(0, "4")), ("Jewel", "50"));
            var output = run.Play("click BtnSlider", "wait 0.5", "click Tab1", "wait 0.5", "click Hero0/BtnIcon", "wait 0.5",
                "click WindowsHeroSkill/Content/Soul/BtnUpgrade", "wait 0.5", "show", "click BtnRankUp", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("WindowsHeroSkill/Content/Rankup/TxtPrice: Price: 50", shows[1]);
            Assert.DoesNotContain("Soul/BtnUpgrade", shows[1]);
            Assert.Contains("WindowsHeroSkill/Content/Soul/TxtSouls: 0/2", shows[2]);
            Assert.Contains("Hero0/BtnIcon [ui_icon_frame_green]", shows[2]);
            Assert.Equal("0", run.Save["Jewel"]);
            Assert.StartsWith("2,1,", run.Save["HeroArmyRank"]);
        }

        [Fact]
        public void BossKillsOfferAHeroThroughTheNewHeroWindow()
        {
            // At player level 100, one tap ends wave 10 of stage 4 and brings an offer for Zeus
            // with a note of 3 bosses. Taking it unlocks hero 0, saves 3 as MaxBossUnlockHero and
            // sets the first Unlocks entry to -1.
            using var run = GameRun.Played(("Stage", "4"), ("Wave", "10"), ("PlayerLevel", "100"));
            var output = run.Play("tap", "wait 0.5", "show", "click UI_BtnHero(Clone)", "wait 0.5", "show", "click BtnNewHero", "wait 0.5", "show");
            var shows = GameRun.Shows(output);
            Assert.Contains("text UI_BtnHero(Clone)/TxtName: Zeus", shows[1]);
            Assert.Contains("UnlockWithBoss/TxtNotice: Kill 3 Boss to unlock", shows[1]);
            Assert.Contains("text WindowsNewHero(Clone)/Content/Hero0/TxtName: New hero: Zeus", shows[2]);
            Assert.DoesNotContain("UI_BtnHero(Clone)", shows[3]);
            Assert.Contains("TxtDPS: DPS: 0", shows[3]);
            Assert.Equal(One(0, "1"), run.Save["HeroUnlock"]);
            Assert.Equal("3", run.Save["MaxBossUnlockHero"]);
            Assert.StartsWith("-1,", run.Save["Unlocks"]);
        }

        [Fact]
        public void OfferedHeroesComeBackAtLaunchAndAnOwnedOneGivesSouls()
        {
            // A 1 at hero 2 in Unlocks makes the offer button appear one second into play. Hero 2
            // is already owned, so taking the offer adds 10 souls and leaves the unlock at 1.
            var unlocks = "-1,-1,1," + string.Join(",", Enumerable.Repeat("-1", 27));
            using var run = WithHero(2, ("Unlocks", unlocks));
            var output = run.Play("wait 1", "show", "click UI_BtnHero(Clone)", "wait 0.5", "click BtnNewHero", "wait 0.5");
            Assert.Contains("text UI_BtnHero(Clone)/TxtName: Rigwarl", output);
            Assert.Equal(One(2, "10"), run.Save["HeroSoul"]);
            Assert.Equal(One(2, "1"), run.Save["HeroUnlock"]);
        }
    }
}
