using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part of a start: fresh scene and paths, the prefabs the game loads, then the Global object.
/// </summary>
public static class Host
{
    public static string StreamingAssets
    {
        get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
    }

    public static Global Start(string persistentDataPath)
    {
        Directory.CreateDirectory(persistentDataPath);
        EngineHost.Reset(persistentDataPath, StreamingAssets);
        Prefabs.RegisterAll();
        Global global = new GameObject("Global").AddComponent<Global>();
        // Start, then the packs.xml load through WWW, then EnterGame.
        EngineHost.Run(0.2f);
        return global;
    }
}
