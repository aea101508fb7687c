// Stand-in for the log viewer Reporter: keeps the game's log from when it is enabled, and on
// each GUI pass shows the lines logged since it last drew.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    readonly List<string> log = new List<string>();
    int drawn;

    void OnEnable() => Application.logMessageReceived += Keep;
    void OnDisable() => Application.logMessageReceived -= Keep;

    void Keep(string condition, string stackTrace, LogType type) => log.Add(type == LogType.Log ? condition : type + ": " + condition);

    public void OnGUIDraw()
    {
        for (; drawn < log.Count; drawn++) Engine.Print("[log] " + log[drawn]);
    }
}
