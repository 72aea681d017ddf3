/*
 * Tests the platform side of the game. Covered are AndroidUtil's host getters, cloud config and
 * share settings, gift code and notice queries, and share rewards. Config file sync and gift
 * downloads run against a local HTTP server. The music, about, exit and endless result screens are
 * tested too. JavaHost's Settings, Configs, Notices and GiftCodes tables give the answers to host
 * calls, and JavaHost.Calls records the calls made. Place, Click and Part drive screens built by
 * Prefabs. Server sets the download root in its constructor and serves files by path until it is
 * disposed.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using cn.sharesdk.unity3d;
using GiftTools;
using UnityEngine;
using Xunit;

public class PlatformTests
{
    /// <summary>
    /// The share section turns sharing on with the title "Run" and the AppId and AppSecret that the
    /// tests later find in ShareSDK's platform table.
    /// </summary>
    const string ShareOn = "{\"weChatShareConfig\":{\"WeChatShare\":true,\"Title\":\"Run\",\"ShareURL\":\"http://127.0.0.1/\",\"AppId\":\"wx1\",\"AppSecret\":\"s1\"}}";

    static GameObject Place(GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        // One frame after Instantiate lets the new object's Start run before the test reads it.
        EngineHost.Step();
        return go;
    }

    static void Click(GameObject root, string path)
    {
        // Sends OnClick to the named child the way an NGUI press arrives, then runs 0.1 s so work
        // started by the click can finish.
        root.transform.Find(path).gameObject.SendMessage("OnClick");
        EngineHost.Run(0.1f);
    }

    static T Part<T>(GameObject root, string path) where T : Component
    {
        return root.transform.Find(path).GetComponent<T>();
    }

    // A config server on this machine: a missing file answers 550 (as the FTP server would), a null body never answers.
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly ConcurrentDictionary<string, string> Files = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Every requested path is queued here, answered or not, so tests can check what the game
        /// asked for.
        /// </summary>
        public readonly ConcurrentQueue<string> Asked = new ConcurrentQueue<string>();
        public readonly string Root;

        public Server()
        {
            // Binding port 0 lets the system pick a free loopback port, which is released at once
            // so the HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Root);
            listener.Start();
            // Storing the root under Key_ServerRoot points the game's downloads at this server.
            PlayerData.SetString(FileDownloadMgr.Key_ServerRoot, Root);
            System.Threading.Tasks.Task.Run(Serve);
        }

        async System.Threading.Tasks.Task Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                // Once Dispose closes the listener, GetContextAsync throws and the loop ends.
                try { c = await listener.GetContextAsync(); } catch { return; }
                // The leading slash is trimmed so a request for /a.txt matches the key "a.txt".
                string path = c.Request.Url.AbsolutePath.TrimStart('/');
                Asked.Enqueue(path);
                string body;
                bool known = Files.TryGetValue(path, out body);
                if (known && body == null)
                    continue;
                c.Response.StatusCode = known ? 200 : 550;
                // An unknown path gets an empty body along with its 550.
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        }

        public void Dispose() { listener.Close(); }
    }

    static string Configs(string file) { return Path.Combine(Application.persistentDataPath, "Configs", file); }

    // The start keeps the host's encrypt answer; each getter answers from the host, else falls back.
    [Fact]
    public void AndroidUtilGettersAnswerFromHostOrFallBack()
    {
        // Setup runs before the start, so popup entity 8 set to "0" is read then and kept as
        // GiftEncrypt true. Clearing Settings afterwards lets each getter show its fallback.
        TestGame.Boot(() => JavaHost.Settings["getPopupEntityData(8)"] = "0");
        Assert.True(PlayerData.GetBool("GiftEncrypt", false));
        JavaHost.Settings.Clear();
        AndroidUtil u = AndroidUtil.Instance;
        // The fallbacks in getter order; getProvinceID adds "/" to what it reads, e.g. "21" gives
        // "21/".
        Assert.Equal(new object[] { false, "379|5235|0|0|21|65|0", false, "1.0", "2200000014", "21/", "5235", "1", 1, 2, 0, false, false, true, "Editor", true, false, false, false, true },
            new object[] { u.IsQuickPay(), u.getUserInfo(), u.isWeChatPay(), u.getBundleVersion(), u.getInstallChannel(), u.getProvinceID(), u.getChannelId(), u.GetPackStyle(), u.GetBtnFont(), u.getRolePackCode(), u.getShowRoleProbability(), u.getEncrypt(), u.IsGetButton(), u.IsSelectClose(), u.getBundleIdentifier(), u.IsLottery(), u.IsQQActivity(), u.SalePriceObvious(), u.CustomOrder(), u.InterfaceShowAdWithType((ADType)0) });
        // Popup entities 11, 12, 13, 14 and 8 feed GetPackStyle, GetBtnFont, getRolePackCode,
        // getShowRoleProbability and getEncrypt. getBundleVersion reads getAppVersion,
        // getBundleIdentifier reads getPackname, IsGetButton reads getButtonType and IsSelectClose
        // reads getExitType.
        foreach (string[] kv in new[] { new[] { "QuickPay", "1" }, new[] { "getUserInfo", "u" }, new[] { "WeChat", "1" }, new[] { "getAppVersion", "2.5" },
            new[] { "getInstallChannel", "HuaWei" }, new[] { "getProvinceID", "11" }, new[] { "getChannelId", "77" }, new[] { "getPopupEntityData(11)", "3" },
            new[] { "getPopupEntityData(12)", "4" }, new[] { "getPopupEntityData(13)", "5" }, new[] { "getPopupEntityData(14)", "60" }, new[] { "getPopupEntityData(8)", "0" },
            new[] { "getButtonType", "1" }, new[] { "getExitType", "0" }, new[] { "getPackname", "com.x" }, new[] { "IsLottery", "0" }, new[] { "IsQQActivity", "1" },
            new[] { "SalePriceObvious", "0" }, new[] { "CustomOrder", "1" }, new[] { "InterfaceShowAdWithType(0)", "7" } })
            JavaHost.Settings[kv[0]] = kv[1];
        Assert.Equal(new object[] { true, "u", true, "2.5", "HuaWei", "11/", "77", "3", 4, 5, 60, true, true, false, "com.x", false, true, true, true, false },
            new object[] { u.IsQuickPay(), u.getUserInfo(), u.isWeChatPay(), u.getBundleVersion(), u.getInstallChannel(), u.getProvinceID(), u.getChannelId(), u.GetPackStyle(), u.GetBtnFont(), u.getRolePackCode(), u.getShowRoleProbability(), u.getEncrypt(), u.IsGetButton(), u.IsSelectClose(), u.getBundleIdentifier(), u.IsLottery(), u.IsQQActivity(), u.SalePriceObvious(), u.CustomOrder(), u.InterfaceShowAdWithType((ADType)0) });
        // GetBtnFont parses the host text as an int, so a non-number throws FormatException
        // instead of falling back.
        JavaHost.Settings["getPopupEntityData(12)"] = "x";
        Assert.Throws<FormatException>(() => u.GetBtnFont());
    }

    // The pay type list and index, the revive pay list, and the licence check refused whatever the host holds.
    [Fact]
    public void PayTypeRevivePayListAndApkCheck()
    {
        TestGame.Boot();
        AndroidUtil u = AndroidUtil.Instance;
        // Popup entity 9 lists pay types split on "-". Until WeChat is on, index 1 gives
        // "default". With it on, index 0 is "wx", 1 is "ali", and an index past the list gives
        // "default".
        JavaHost.Settings["getPopupEntityData(9)"] = "wx-ali";
        Assert.Equal("default", u.getPayType(1));
        JavaHost.Settings["WeChat"] = "1";
        Assert.Equal(new[] { "wx", "ali", "default" }, new[] { u.getPayType(0), u.getPayType(1), u.getPayType(2) });
        // Without popup entity 7, or with it empty, the revive list is 105 to 108. "101-109"
        // splits into just the two ids 101 and 109, not a range.
        Assert.Equal(new[] { 105, 106, 107, 108 }, u.getRevivePayList());
        JavaHost.Settings["getPopupEntityData(7)"] = "";
        Assert.Equal(new[] { 105, 106, 107, 108 }, u.getRevivePayList());
        JavaHost.Settings["getPopupEntityData(7)"] = "101-109";
        Assert.Equal(new[] { 101, 109 }, u.getRevivePayList());
        JavaHost.Settings["checkApkMd5"] = "1";
        Assert.False(u.checkApk());
        // checkApk still calls checkApkMd5 on the host, which shows up in JavaHost.Calls.
        Assert.Contains("SDKControl.checkApkMd5(YOUR_APK_CHECK_KEY)", JavaHost.Calls);
    }

    // The config reply at the start sets Global.gameconfig and, with a share section, both WeChat platforms.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CloudConfigSetsGameConfigAndSharePlatforms(bool share)
    {
        TestGame.Boot(() =>
        {
            JavaHost.Settings["getInstallChannel"] = "HuaWei";
            // getInstallChannel picks which config reply the start query gets. With "{}",
            // Global.gameconfig is still set but ShareSDK gets no platform table.
            JavaHost.Configs["HuaWei"] = share ? ShareOn : "{}";
        });
        Assert.Contains("JXAvos.queryConfig(HuaWei, AvosCloud)", JavaHost.Calls);
        Assert.NotNull(Global.gameconfig);
        Hashtable table = ShareSDKGlobal.Instance.GetComponent<ShareSDK>().lastConfig;
        if (!share)
        {
            Assert.Null(table);
            return;
        }
        Assert.Equal("wx1", Global.gameconfig.weChatShareConfig.AppId);
        foreach (PlatformType p in new[] { PlatformType.WeChat, PlatformType.WeChatMoments })
        {
            // The table is keyed by each platform's int value, and each sub table holds AppId,
            // AppSecret and Enable, the last as the string "true".
            Hashtable sub = (Hashtable)table[(int)p];
            Assert.Equal(new[] { "wx1", "s1", "true" }, new[] { sub["AppId"], sub["AppSecret"], sub["Enable"] });
        }
    }

    // A gift code query answers the backend's status for the code once; a later reply is dropped.
    [Fact]
    public void GiftCodeQueryAnswersOncePerReply()
    {
        TestGame.Boot();
        // GiftCodes holds the status the host sends back for code "B".
        JavaHost.GiftCodes["B"] = "1";
        var got = new List<string>();
        AvosCloud.Instance.QueryGiftCode("B", got.Add);
        AvosCloud.Instance.OnGiftCodeQueryResult("0");
        Assert.Equal(new[] { "1" }, got);
    }

    // The notice button shows for the channel's notice and opens UINoticeDlg; a non-JSON notice hides the dialog.
    [Theory]
    [InlineData("{\"Title\":\"News\",\"Content\":\"Hello\"}", "News")]
    [InlineData("not json", null)]
    [InlineData("", null)]
    public void NoticeButtonOpensNoticeDialog(string notice, string title)
    {
        TestGame.Boot();
        JavaHost.Settings["getInstallChannel"] = "Oppo";
        // The notice is looked up by the channel the host reports, the same channel the button's
        // query names.
        JavaHost.Notices["Oppo"] = notice;
        GameObject btn = Place(Prefabs.BuildBtnNotice());
        Assert.Contains("JXAvos.queryNotice(Oppo, AvosCloud)", JavaHost.Calls);
        // An empty notice keeps Container hidden. "not json" still shows the button, but clicking
        // it opens no dialog.
        Assert.Equal(notice != "", btn.transform.Find("Container").gameObject.activeSelf);
        if (notice == "")
            return;
        Click(btn, "Container/Btn");
        UINoticeDlg dlg = UnityEngine.Object.FindObjectOfType<UINoticeDlg>();
        Assert.Equal(title != null, dlg != null);
        if (dlg != null)
            Assert.Equal(new[] { "News", "Hello" }, new[] { Part<UILabel>(dlg.gameObject, "Title").text, Part<UILabel>(dlg.gameObject, "Content").text });
    }

    // With sharing on, a good share through ShareSDK rewards three times a day, then nothing.
    [Fact]
    public void ShareRewardsThreeTimesADay()
    {
        // No channel is set here, and the test expects the reply stored under "Default" to reach
        // the share button.
        TestGame.Boot(() => JavaHost.Configs["Default"] = ShareOn);
        // NextResponse is the result ShareSDK reports for the next share.
        ShareSDK.NextResponse = ResponseState.Success;
        GameObject btn = Place(Prefabs.BuildBtnShare());
        Assert.True(btn.transform.Find("Container").gameObject.activeSelf);
        int gold = PropManager.Instance.GetPropNum(1), shield = PropManager.Instance.GetPropNum(402);
        var seen = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            Click(btn, "Container/Btn");
            // seen holds the running shield change after each of the four clicks. The expected 1,
            // 1, 6, 6 shows the fourth click adds nothing once three shares are counted.
            seen.Add(PropManager.Instance.GetPropNum(402) - shield);
        }
        Assert.Equal(new[] { 1, 1, 6, 6 }, seen);
        Assert.Equal(gold + 20000, PropManager.Instance.GetPropNum(1));
        Assert.Equal(3, PlayerData.GetInt("ShareCount", 0));
        // A share writes icon_avatar.png under persistentDataPath and takes its title from the
        // config's share section.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "icon_avatar.png")));
        Assert.Equal("Run", ShareSDKGlobal.Instance.GetComponent<ShareSDK>().lastContent.shareParams["title"]);
    }

    // Sharing off hides the button; a failed or cancelled share gives nothing.
    [Theory]
    [InlineData("{}", ResponseState.Success)]
    [InlineData(ShareOn, ResponseState.Fail)]
    [InlineData(ShareOn, ResponseState.Cancel)]
    public void ShareGivesNothingWhenOffFailedOrCancelled(string config, ResponseState state)
    {
        TestGame.Boot(() => JavaHost.Configs["Default"] = config);
        ShareSDK.NextResponse = state;
        GameObject btn = Place(Prefabs.BuildBtnShare());
        Assert.Equal(config == ShareOn, btn.transform.Find("Container").gameObject.activeSelf);
        int shield = PropManager.Instance.GetPropNum(402);
        // Calling HandlerBtnShare directly runs a share even with sharing off, when Container is
        // hidden.
        btn.GetComponent<UIBtnShare>().HandlerBtnShare();
        EngineHost.Run(0.1f);
        Assert.Equal(shield, PropManager.Instance.GetPropNum(402));
        Assert.Equal(0, PlayerData.GetInt("ShareCount", 0));
    }

    static bool? Sync(float seconds = 0.2f)
    {
        // done stays null if CheckUpdate has not called back within the given seconds of game
        // time.
        bool? done = null;
        ConfigUpdateMgr.Instance.CheckUpdate(ok => done = ok);
        EngineHost.Run(seconds);
        return done;
    }

    // CheckUpdate fetches new and changed files, deletes dropped ones, skips names leaving Configs, keeps md5.json.
    [Fact]
    public void ConfigSyncKeepsConfigsInStepWithServer()
    {
        TestGame.Boot();
        var states = new List<string>();
        // The final check shows leaving None and entering Loadding are each logged once over all
        // three syncs.
        EditorState.Instance.eventsOut.RegistEvent(State.None, () => states.Add("out None"));
        EditorState.Instance.eventsIn.RegistEvent(State.Loadding, () => states.Add("in Loadding"));
        using (var server = new Server())
        {
            server.Files["md5.json"] = "{\"a.txt\":\"1\",\"b.txt\":\"1\"}";
            server.Files["a.txt"] = "A1";
            server.Files["b.txt"] = "B1";
            Assert.True(Sync());
            Assert.Equal(new[] { "A1", "B1" }, new[] { File.ReadAllText(Configs("a.txt")), File.ReadAllText(Configs("b.txt")) });
            // In round two a.txt gets a new version, b.txt drops out, and "../x.txt" would land
            // outside Configs. a.txt is rewritten, b.txt deleted, and nothing is written one
            // folder up.
            server.Files["md5.json"] = "{\"a.txt\":\"2\",\"../x.txt\":\"1\"}";
            server.Files["a.txt"] = "A2";
            server.Files["x.txt"] = "X";
            Assert.True(Sync());
            Assert.Equal("A2", File.ReadAllText(Configs("a.txt")));
            Assert.False(File.Exists(Configs("b.txt")));
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "x.txt")));
            // GetVersionList lists the names from the kept md5.json, here only a.txt.
            Assert.Equal(new[] { "a.txt" }, ConfigUpdateMgr.Instance.GetVersionList());
            // A third sync against the same md5.json changes no file and sets the no-update
            // message.
            Assert.True(Sync());
            Assert.Equal("未检测到更新文件", ConfigUpdateMgr.Message);
        }
        Assert.Equal(new[] { "out None", "in Loadding" }, states);
    }

    // A missing or silent md5.json, and files that fail or time out, report false with their messages.
    [Fact]
    public void ConfigSyncReportsErrorsAndTimeOuts()
    {
        TestGame.Boot();
        using (var server = new Server())
        {
            // With Key_Local 1 the manifest is fetched as "GiftTool/md5.json". The server has no
            // such file, so it answers 550 and the message carries that code.
            PlayerPrefs.SetInt(ConfigUpdateMgr.Key_Local, 1);
            Assert.False(Sync());
            Assert.Contains("550", ConfigUpdateMgr.Message);
            Assert.Contains("GiftTool/md5.json", server.Asked);
            PlayerPrefs.SetInt(ConfigUpdateMgr.Key_Local, 0);
            // A null md5.json is never answered. Nothing is reported at 9.8 s and one false
            // arrives by 10.2 s, so the manifest wait ends between those times.
            server.Files["md5.json"] = null;
            var results = new List<bool>();
            ConfigUpdateMgr.Instance.CheckUpdate(results.Add);
            EngineHost.Run(9.8f);
            Assert.Empty(results);
            EngineHost.Run(0.4f);
            Assert.Equal(new[] { false }, results);
            Assert.Equal("检测超时", ConfigUpdateMgr.Message);
            // gone.txt answers 550 and slow.txt never answers. Both land in one message with a
            // single false within 5.2 s, and only ok.txt enters the version list.
            server.Files["md5.json"] = "{\"ok.txt\":\"1\",\"gone.txt\":\"1\",\"slow.txt\":\"1\"}";
            server.Files["ok.txt"] = "OK";
            server.Files["slow.txt"] = null;
            results.Clear();
            ConfigUpdateMgr.Instance.CheckUpdate(results.Add);
            EngineHost.Run(5.2f);
            Assert.Equal(new[] { false }, results);
            Assert.Contains("下载文件《gone.txt》失败", ConfigUpdateMgr.Message);
            Assert.Contains("下载文件《slow.txt》超时", ConfigUpdateMgr.Message);
            Assert.Equal(new[] { "ok.txt" }, ConfigUpdateMgr.Instance.GetVersionList());
        }
    }

    // GiftDownloader answers 0 with the text, 1 for a 550 error, 2 for another error or a time-out.
    [Fact]
    public void GiftDownloaderResultCodes()
    {
        TestGame.Boot();
        var got = new Dictionary<string, string>();
        using (var server = new Server())
        {
            // Key_Local 1 selects the path under which the v1 and v3 files are served.
            PlayerPrefs.SetInt("Key_Local", 1);
            server.Files["Huluwa/v1/Dynamic/giftConfig.json"] = "{}";
            server.Files["Huluwa/v3/Dynamic/giftConfig.json"] = null;
            // These three are created while the root points at the server. v2 has no file, so 550
            // gives "1". v3 is never answered and reports "2" within 3.2 s.
            foreach (string v in new[] { "v1", "v2", "v3" })
                new GiftDownloader(v, (code, text) => got[v] = code + text);
            // v4 is created after the root moves to a missing file location, so its request fails
            // and it reports "2".
            PlayerData.SetString(FileDownloadMgr.Key_ServerRoot, "file:///no/such/root/");
            new GiftDownloader("v4", (code, text) => got["v4"] = code + text);
            EngineHost.Run(3.2f);
        }
        Assert.Equal(new[] { "0{}", "1", "2", "2" }, new[] { got["v1"], got["v2"], got["v3"], got["v4"] });
    }

    // The music and effect toggles switch GameSetting, mute SoundMgr, and stay across a restart.
    [Fact]
    public void MusicTogglesAreKeptAcrossRestart()
    {
        TestGame.Boot();
        SoundMgr sound = SoundMgr.Instance;
        GameObject dlg = Place(Prefabs.BuildMusicDlg());
        Assert.False(sound.bgSource.mute);
        Assert.True(Part<UIToggle>(dlg, "Music").value && Part<UIToggle>(dlg, "Effect").value);
        Click(dlg, "Music");
        Click(dlg, "Effect");
        Assert.False(GameSetting.Instance.isBackOn || GameSetting.Instance.isEffOn);
        // The mute reaches SoundMgr one frame after the toggles change GameSetting.
        EngineHost.Step();
        Assert.True(sound.bgSource.mute);
        string dir = Application.persistentDataPath;
        // Quitting and starting again on the same data path reloads the saved settings, so both
        // toggles come back off.
        EngineHost.ApplicationQuit();
        Host.Start(dir);
        dlg = Place(Prefabs.BuildMusicDlg());
        Assert.False(Part<UIToggle>(dlg, "Music").value || Part<UIToggle>(dlg, "Effect").value);
        // Turning music back on leaves effects off, so each toggle is stored on its own.
        Click(dlg, "Music");
        Assert.True(GameSetting.Instance.isBackOn && Part<UIToggle>(dlg, "Music").value);
        Assert.False(GameSetting.Instance.isEffOn);
    }

    // The about text by operator (Telcom_Blend gets its own), with the build's version.
    [Theory]
    [InlineData(null, "About_Label")]
    [InlineData("5", "About_Label_DX")]
    public void AboutTextByOperator(string operatorId, string key)
    {
        TestGame.Boot();
        // Operator "5" makes the dialog use About_Label_DX, and otherwise About_Label; either way
        // the bundle version fills the format slot.
        if (operatorId != null)
            JavaHost.Settings["GetDefaultID"] = operatorId;
        GameObject dlg = Place(Prefabs.BuildAboutDlg());
        Assert.Equal(string.Format(Localization.Get(key), CompileConfig.Instance.bundleVersion), Part<UILabel>(dlg, "Label").text);
        Assert.Contains(CompileConfig.Instance.bundleVersion, Part<UILabel>(dlg, "Label").text);
    }

    // The back key opens the exit dialog (paused); cancel resumes and closes; OK resumes and quits through PayUtil.
    // Opened without a callback, OK only closes it.
    [Fact]
    public void BackKeyExitDialogCancelResumesOkQuits()
    {
        TestGame.Boot();
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        GameObject dlg = GameObject.Find("ExitDlg(Clone)");
        // isShow is true while the exit dialog is open.
        Assert.True(dlg != null && ExitGame.isShow);
        Assert.Equal(0f, Time.timeScale);
        Click(dlg, "CancelBtn");
        // dlg == null uses Unity's overloaded ==, which is true once the dialog object is
        // destroyed.
        Assert.True(dlg == null && !ExitGame.isShow);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("PayUtil.ExitGame()", JavaHost.Calls);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        dlg = GameObject.Find("ExitDlg(Clone)");
        Click(dlg, "OkBtn");
        Assert.True(dlg == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("PayUtil.ExitGame()", JavaHost.Calls);
        EngineHost.Step();
        // This open has no callback, so OK has nothing to call.
        UIDlgMount.ShowDlg(UIDlgId.ExitDlg, null);
        dlg = GameObject.Find("ExitDlg(Clone)");
        dlg.GetComponent<BelteLor_ExitDlg>().handleOnOk();
        EngineHost.Step();
        Assert.True(dlg == null);
    }

    // EndlessResult shows the player's name and last rank; SetRank replaces it.
    [Fact]
    public void EndlessResultShowsNameAndRank()
    {
        TestGame.Boot();
        // SetRank(9) runs before the result exists and is not what appears. On placing, the screen
        // shows UserInfo.AvatarName and RankChangeSystem's LastRank, 7. A later SetRank updates
        // the shown label at once.
        EndlessResult.Instance.SetRank(9);
        UserInfo.AvatarName = "Lulu";
        RankChangeSystem.Instance.LastRank = 7;
        GameObject result = Place(Prefabs.BuildEndlessResult());
        Assert.Equal(new[] { "Lulu", "7" }, new[] { Part<UILabel>(result, "Name").text, Part<UILabel>(result, "Rank").text });
        EndlessResult.Instance.SetRank(3);
        Assert.Equal("3", Part<UILabel>(result, "Rank").text);
    }
}
