// Stand-in for Unity's PlayerPrefs: the save kept as a plain text file of "key=value" lines,
// at the path the GAME_SAVE_FILE environment variable names (default: playerprefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;

        static string FilePath => Environment.GetEnvironmentVariable("GAME_SAVE_FILE") is string p && p != "" ? p : "playerprefs.txt";

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
                    }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; dirty = true; }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>Writes the file; the engine calls it at the end of every frame that changed a key.</summary>
        public static void Save()
        {
            if (!dirty) return;
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value.Replace("\n", "\\n")));
            dirty = false;
        }
    }
}
