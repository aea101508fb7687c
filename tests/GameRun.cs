using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the game as the README's start does, one process a launch, with its own save file and
    /// a fixed seed; the save file sets the state a test starts from.
    /// </summary>
    public sealed class GameRun : IDisposable
    {
        readonly string saveFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");
        public string SaveFile => saveFile;
        public string Seed = "7";
        public string AdFill = "1";

        /// <summary>A first launch that only starts and quits, so that the save holds every default.</summary>
        public static GameRun Installed(params (string key, string value)[] state)
        {
            var run = new GameRun();
            run.Launch();
            run.Set(state);
            return run;
        }

        /// <summary>An installed game past its tutorial, with the given save values on top.</summary>
        public static GameRun Played(params (string key, string value)[] state) =>
            Installed(new[] { ("TutorialIndex", "14") }.Concat(state).ToArray());

        /// <summary>Starts the game, waits out the splash, plays the commands and quits; returns what it printed.</summary>
        public string Play(params string[] commands) => Launch(new[] { "wait 3.1" }.Concat(commands).ToArray());

        public string Launch(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet", "\"" + typeof(Play.Program).Assembly.Location + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.Environment["GAME_SAVE_FILE"] = saveFile;
            start.Environment["GAME_SEED"] = Seed;
            start.Environment["GAME_AD_FILL"] = AdFill;
            using var process = Process.Start(start);
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (var c in commands) process.StandardInput.WriteLine(c);
            process.StandardInput.Close();
            Assert.True(process.WaitForExit(120000), "the game did not end");
            string text = output.Result;
            Assert.DoesNotContain("[exception]", text);
            return text;
        }

        public Dictionary<string, string> Save => File.ReadAllLines(saveFile)
            .Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);

        public void Set(params (string key, string value)[] values)
        {
            var save = Save;
            foreach (var (key, value) in values) save[key] = value;
            File.WriteAllLines(saveFile, save.Select(kv => kv.Key + "=" + kv.Value));
        }

        /// <summary>The text a `show` printed last for an object whose path ends with the given path.</summary>
        public static string Text(string output, string path)
        {
            var matches = Regex.Matches(output, "^text (?:.*/)?" + Regex.Escape(path) + ": (.*)$", RegexOptions.Multiline);
            Assert.True(matches.Count > 0, "no text " + path);
            return matches[matches.Count - 1].Groups[1].Value;
        }

        /// <summary>What each `show` printed, in order from 1; 0 is what came before the first.</summary>
        public static string[] Shows(string output) => Regex.Split(output, "> show");

        public void Dispose() => File.Delete(saveFile);
    }
}
