/*
 * Checks that a first start in a fresh data directory broadcasts NewUser then EnterGame after
 * loading configuration, and that a relaunch broadcasts only EnterGame. Listeners must exist
 * before Start runs, since the broadcasts happen during it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    // Global loads the tables and packs.xml, enables GiftSystem and broadcasts NewUser, then EnterGame.
    [Fact]
    public void StartLoadsTablesAndPacksAndBroadcastsEnterGame()
    {
        var heard = new List<GameNode>();
        // Listeners go in the callback because Boot runs it after clearing static delegates and
        // before Host.Start.
        TestGame.Boot(() =>
        {
            GameNodeMessage.Instance.RegistBroadCast(GameNode.NewUser, heard.Add);
            GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterGame, heard.Add);
        });

        Assert.True(GiftSystem.Instance.Enable);
        Assert.Equal(8, GiftSystem.Instance.GetChannelConfig("Default").pack.Length);
        Assert.Equal(3, Global.Instance.setupMgr.configList.configPet.MaxLevelOfPet(1));
        Assert.False(PlayerData.GetBool("GiftEncrypt", true));
        Assert.Equal(new[] { GameNode.NewUser, GameNode.EnterGame }, heard);
        // With two broadcasts already heard, advancing the engine half a second confirms no
        // further ones follow.
        EngineHost.Run(0.5f);
        Assert.Equal(2, heard.Count);
    }

    // A later launch in the same player data is no longer a new user.
    [Fact]
    public void SecondLaunchBroadcastsOnlyEnterGame()
    {
        TestGame.Boot();
        string dir = Application.persistentDataPath;
        EngineHost.ApplicationQuit();
        var heard = new List<GameNode>();
        GameNodeMessage.Instance.RegistBroadCast(GameNode.NewUser, heard.Add);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterGame, heard.Add);
        // Reusing the first boot's directory keeps its player data, so this launch is not a new
        // user.
        Host.Start(dir);
        Assert.Equal(new[] { GameNode.EnterGame }, heard);
    }
}
