// The start: builds the Loading and GamePlay scenes, runs frames, takes one command a line on
// standard input (tap, click PATH, wait SECONDS, show, key escape, pause, resume, quit) and shows
// the texts. The save file is the one GAME_SAVE_FILE names.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

namespace Play
{
    public static class Program
    {
        /// <summary>
        /// Seconds per simulated frame. "wait 2" runs 2 / 0.05 = 40 frames.
        /// </summary>
        public const float FrameTime = 0.05f;

        public static void Main() => Run(Console.In, Console.Out);

        /// <summary>Starts the game as a phone would and plays the commands until the input ends or the game quits.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Engine.Out = output;
            // Both scenes are registered before the first LoadScene so either can be loaded by
            // name.
            Engine.RegisterScene("Loading", LoadingScene.Build);
            Engine.RegisterScene("GamePlay", GamePlayScene.Build);
            Engine.LoadScene("Loading");
            string line;
            // HasQuit is checked before reading, so no line after a quit is read or echoed.
            while (!Engine.HasQuit && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are skipped without an echo or a frame.
                if (line == "" || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                Command(line);
            }
            // When the input runs out first, the game still quits and gets one last frame.
            if (!Engine.HasQuit) { Engine.Quit(); Engine.Frame(FrameTime); }
            output.WriteLine("[quit]");
            output.Flush();
        }

        static void Command(string line)
        {
            // Splits at the first space only, so the argument keeps any inner spaces.
            var parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "tap": Tap(); break;
                case "click": Click(arg); break;
                case "wait":
                    // Parsed with the invariant culture, so "0.5" works anywhere. Math.Round
                    // rounds halves to even: "wait 1.23" gives 24.6, which becomes 25 frames, and
                    // "wait 0.125" gives 2.5, which becomes 2.
                    int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / FrameTime);
                    for (int i = 0; i < frames && !Engine.HasQuit; i++) Engine.Frame(FrameTime);
                    // Returns so no extra frame follows the waited ones.
                    return;
                // One frame first, so the printed texts reflect the last command.
                case "show": Engine.Frame(FrameTime); Show(); return;
                // Only "key escape" matches; any other key falls through to the unknown-command
                // case.
                case "key" when arg == "escape": Input.HoldKey(KeyCode.Escape); break;
                case "pause": Engine.Broadcast("OnApplicationPause", true); break;
                case "resume": Engine.Broadcast("OnApplicationPause", false); break;
                case "quit": Engine.Quit(); break;
                // Unknown commands print a note and run no frame.
                default: Engine.Print("[host] unknown command: " + line); return;
            }
            // Every other command is followed by exactly one frame.
            Engine.Frame(FrameTime);
        }

        /// <summary>A touch on the battlefield: the first spot that no box covers.</summary>
        static void Tap()
        {
            var camera = Camera.main;
            var spots = new[] { new Vector3(0.5f, -1.5f, 0), new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 1.5f, 0), new Vector3(-3f, -5.5f, 0) };
            foreach (var spot in spots)
            {
                var screen = camera.WorldToScreenPoint(spot);
                if (!Physics.Raycast(camera.ScreenPointToRay(screen), out _))
                {
                    Input.Touch(screen);
                    return;
                }
            }
            Input.Touch(camera.WorldToScreenPoint(spots[0]));
        }

        static void Click(string path)
        {
            // Matches the full path, or a tail after a slash, so "BtnOK" finds the first active
            // object whose path ends in "/BtnOK". Which one that is depends on the order of
            // ActiveObjects.
            var item = Engine.ActiveObjects().Select(go => go.GetComponent<tk2dUIItem>())
                .FirstOrDefault(i => i != null && (Engine.PathOf(i.gameObject) == path || Engine.PathOf(i.gameObject).EndsWith("/" + path)));
            if (item == null) { Engine.Print("[host] no active button " + path); return; }
            // A button that cannot be pressed is still touched after the note.
            if (!item.Pressable) Engine.Print("[host] " + path + " cannot be pressed now");
            item.Touch();
        }

        /// <summary>
        /// Drops tags such as &lt;color=red&gt;, &lt;/color&gt; and &lt;#ff8800&gt;. For example,
        /// "&lt;color=red&gt;50&lt;/color&gt;" prints as "50".
        /// </summary>
        static readonly Regex ColourTags = new Regex("</?(#[0-9a-fA-F]+|color[^>]*)>");

        /// <summary>A button's look: its own sprite, or else its first child's.</summary>
        static tk2dSprite Look(GameObject go) =>
            go.GetComponent<tk2dSprite>() ?? Enumerable.Range(0, go.transform.childCount)
                .Select(i => go.transform.GetChild(i).GetComponent<tk2dSprite>()).FirstOrDefault(s => s != null);

        /// <summary>Prints the texts and buttons in the camera's view.</summary>
        static void Show()
        {
            // Texts print first, then buttons, each limited to objects the camera sees. Newlines
            // become " | ". A TMP_Text takes precedence over a tk2dTextMesh on the same object.
            var camera = Camera.main;
            var onScreen = Engine.ActiveObjects().Where(go => camera.Sees(go.transform.position)).ToList();
            foreach (var go in onScreen)
            {
                string text = go.GetComponent<TMP_Text>() is TMP_Text t ? t.text
                    : go.GetComponent<tk2dTextMesh>() is tk2dTextMesh m ? m.shownText : null;
                if (!string.IsNullOrEmpty(text))
                    Engine.Print("text " + Engine.PathOf(go) + ": " + ColourTags.Replace(text, "").Replace("\n", " | "));
            }
            foreach (var go in onScreen)
                if (go.GetComponent<tk2dUIItem>() is tk2dUIItem item)
                    Engine.Print("button " + Engine.PathOf(go) + (Look(go) is tk2dSprite s ? " [" + s.CurrentSpriteName + "]" : "")
                        + (item.Pressable ? "" : " (cannot be pressed)"));
        }
    }
}
