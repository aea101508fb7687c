using System.Linq;
using Xunit;

namespace Tests
{
    public class ShellTests
    {
        [Fact]
        public void StartGoesThroughLoadingIntoGamePlayAndShowsTheHud()
        {
            using var run = new GameRun();
            var output = run.Launch("wait 2.9", "show", "wait 0.3", "show");
            var splash = output.Substring(0, output.LastIndexOf("> show"));
            Assert.Contains("text Splash/TxtLoading: Loading...", splash);
            Assert.DoesNotContain("TxtStage", splash);
            Assert.Equal("1", GameRun.Text(output, "TxtStage"));
            Assert.Equal("1/10", GameRun.Text(output, "TxtWave"));
            Assert.Equal("0", GameRun.Text(output, "TxtGold"));
            Assert.Equal("0", GameRun.Text(output, "TxtJewel"));
            Assert.Equal("0", GameRun.Text(output, "TxtDiamond"));
            Assert.Equal("Tap Damage: 1", GameRun.Text(output, "TxtTapDamage"));
            Assert.Equal("DPS: 0", GameRun.Text(output, "TxtDPS"));
        }

        [Fact]
        public void FirstLaunchSavesTheDefaultsAndALaterLaunchLoadsWhatWasSaved()
        {
            using var run = new GameRun();
            run.Launch();
            Assert.Equal("1", run.Save["FirstSave"]);
            Assert.Equal("1", run.Save["TutorialIndex"]);
            Assert.Equal("1", run.Save["Stage"]);

            // Dismiss the tutorial bubble and kill the first monster (11 HP, 1 damage a tap).
            var taps = new string[12];
            for (int i = 0; i < taps.Length; i++) taps[i] = "tap";
            run.Play(new[] { "tap", "wait 1" }.Concat(taps).Concat(new[] { "wait 4" }).ToArray());
            Assert.Equal("2", run.Save["Wave"]);
            Assert.Equal("6", run.Save["Gold"]);

            var output = run.Play("show");
            Assert.Equal("2/10", GameRun.Text(output, "TxtWave"));
            Assert.Equal("6", GameRun.Text(output, "TxtGold"));
        }
    }
}
