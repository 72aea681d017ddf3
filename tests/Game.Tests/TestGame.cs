using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game for one test as the example does, in a fresh persistentDataPath, after ending the
/// previous test's game and dropping the lazy singletons and static events it left behind.
/// </summary>
public static class TestGame
{
    public static Global Boot(Action beforeStart = null)
    {
        EngineHost.ApplicationQuit();
        foreach (Type t in typeof(Global).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly || t.IsGenericTypeDefinition)
                    continue;
                if (f.FieldType == t || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(null, null);
            }
        }
        Global.gameconfig = null;
        SceneManager.IsInStage = false;
        ExitGame.isShow = false;
        BossFristCheckMgr.IsBossFristShow = false;
        SimDriving.isShowPet = true;
        SimDriving.isShowAvatar = true;
        JavaHost.Reset();
        cn.sharesdk.unity3d.ShareSDK.NextResponse = cn.sharesdk.unity3d.ResponseState.Cancel;
        string dir = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (beforeStart != null)
        {
            EngineHost.Reset(dir, Host.StreamingAssets);
            beforeStart();
        }
        return Host.Start(dir);
    }
}
