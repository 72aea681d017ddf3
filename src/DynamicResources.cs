using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Files under Dynamic/: a downloaded copy in persistentDataPath wins over the shipped one in
/// streamingAssetsPath. They are read through a WWW in a coroutine on Global's object.
/// </summary>
public static class DynamicResources
{
    /// <summary>
    /// Raised by the dynamic resources downloader when an update ends; that downloader is not in
    /// this part of the game.
    /// </summary>
    public static event Action<bool> OnFinish;

    public static void Load(string file, Action<bool, WWW> onLoad)
    {
        string path = Path.Combine(Application.persistentDataPath, "Dynamic", file);
        if (!File.Exists(path))
            path = Path.Combine(Application.streamingAssetsPath, "Dynamic", file);
        Global.Instance.StartCoroutine(LoadFile("file://" + path, onLoad));
    }

    static IEnumerator LoadFile(string url, Action<bool, WWW> onLoad)
    {
        WWW www = new WWW(url);
        yield return www;
        onLoad(string.IsNullOrEmpty(www.error), www);
    }
}
