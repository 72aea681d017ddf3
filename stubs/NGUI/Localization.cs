// Stand-in for NGUI's Localization and RealTime: texts by key from Resources/Localization.txt, and unscaled time.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> mTable;

    // A key missing from the table gives the key itself.
    public static string Get(string key)
    {
        if (mTable == null) mTable = Load();
        string text;
        return key != null && mTable.TryGetValue(key, out text) ? text : key;
    }

    // Each line is key<TAB>text; "\n" in the text is a line break.
    static Dictionary<string, string> Load()
    {
        var table = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt");
        if (!File.Exists(path)) return table;
        foreach (string line in File.ReadAllLines(path))
        {
            int tab = line.IndexOf('\t');
            if (tab <= 0) continue;
            table[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
        }
        return table;
    }
}

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
