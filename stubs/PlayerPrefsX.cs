// Stand-in for PlayerPrefsX: ints, bools, doubles, strings and int, float and double arrays kept
// through PlayerPrefs as text; a missing key gives 0, false, "" or an empty array.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    public static int GetInt(string key) => PlayerPrefs.GetInt(key);
    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
    public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;
    public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);
    public static string GetString(string key) => PlayerPrefs.GetString(key);
    public static void SetDouble(string key, double value) => PlayerPrefs.SetString(key, value.ToString("R", Invariant));
    public static double GetDouble(string key) => double.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, Invariant, out var d) ? d : 0;

    public static void SetIntArray(string key, int[] values) => SetArray(key, values.Select(v => v.ToString(Invariant)));
    public static int[] GetIntArray(string key) => GetArray(key, s => int.Parse(s, Invariant));
    public static void SetFloatArray(string key, float[] values) => SetArray(key, values.Select(v => v.ToString("R", Invariant)));
    public static float[] GetFloatArray(string key) => GetArray(key, s => float.Parse(s, Invariant));
    public static void SetDoubleArray(string key, double[] values) => SetArray(key, values.Select(v => v.ToString("R", Invariant)));
    public static double[] GetDoubleArray(string key) => GetArray(key, s => double.Parse(s, Invariant));

    /// <summary>
    /// Arrays are kept here as comma-separated text, a form that PlayerPrefsX's own Base64 byte
    /// storage would not read back.
    /// </summary>
    static void SetArray(string key, System.Collections.Generic.IEnumerable<string> items) => PlayerPrefs.SetString(key, string.Join(",", items));

    static T[] GetArray<T>(string key, Func<string, T> parse)
    {
        var s = PlayerPrefs.GetString(key);
        return s == "" ? new T[0] : s.Split(',').Select(parse).ToArray();
    }
}
