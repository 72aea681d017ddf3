/*
 * Starts the game as the host does and lets it run, then prints what the scripts loaded and
 * showed: config table lookups, the channel's pack counts, whether the gift system is on, which
 * dialog is open and how many frames ran.
 */
using System;
using System.IO;
using UnityEngine;

// Starts the game the way the host does and prints what the scripts did.
public static class Program
{
    public static void Main(string[] args)
    {
        // The listeners are added before Host.Start, so node broadcasts sent during start are
        // printed.
        foreach (GameNode node in new GameNode[] { GameNode.NewUser, GameNode.EnterGame })
            GameNodeMessage.Instance.RegistBroadCast(node, n => Console.WriteLine("Node broadcast: " + n));

        Host.Start(Path.Combine(Path.GetTempPath(), "runner-example"));
        // Host.Start has already run 0.2 seconds; this runs one more second before anything is
        // read.
        EngineHost.Run(1f);

        ConfigList tables = Global.Instance.setupMgr.configList;
        Console.WriteLine("Config tables: pet 1 has " + tables.configPet.MaxLevelOfPet(1) + " levels, prop 1 is "
            + PropManager.Instance.GetPropInfo(1).PropIconName + ", pay code 105 costs " + IAPMgr.instance.getItem(105).price);
        PackChannel channel = GiftSystem.Instance.GetChannelConfig(CompileConfig.Instance.customChannel);
        Console.WriteLine("packs.xml: channel " + channel.channel + " with " + channel.pack.Length + " packs, "
            + channel.randomPacks.Length + " random packs, " + channel.nodes.Count + " nodes");
        Console.WriteLine("GiftSystem enabled: " + GiftSystem.Instance.Enable);
        UINewDlg shown = UnityEngine.Object.FindObjectOfType<UINewDlg>();
        Console.WriteLine("Dialog shown: " + (shown != null ? shown.name : "none"));
        Console.WriteLine("Frames run: " + Time.frameCount);
    }
}
