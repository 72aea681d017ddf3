using System;
using System.IO;
using UnityEngine;

// The host's part: sets the two paths, registers the prefabs the game loads, creates Global and runs frames.
public static class Program
{
    public static void Main(string[] args)
    {
        string persistent = Path.Combine(Path.GetTempPath(), "runner-example");
        Directory.CreateDirectory(persistent);
        EngineHost.Reset(persistent, Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        new GameObject("Global").AddComponent<Global>();
        EngineHost.Run(1f);
        Console.WriteLine("GiftSystem enabled: " + GiftSystem.Instance.Enable);
    }
}
