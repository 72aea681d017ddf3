using System;
using System.IO;
using UnityEngine;

// Starts the game the way the host does and prints what the scripts did.
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(Path.Combine(Path.GetTempPath(), "runner-example"));
        EngineHost.Run(1f);
        Console.WriteLine("GiftSystem enabled: " + GiftSystem.Instance.Enable);
    }
}
