/*
 * Drives the revive panel, the not-enough-jewels dialog and the role-buying tip through a booted
 * test game, then asserts on jewels, revive count, stage state and the host's pay answers. Each
 * test boots through StartStage or TestGame.Boot and sends OnClick-style messages to named
 * children of the instantiated prefabs. It then advances time with EngineHost.Step or Run so
 * timers and destruction take effect. StartStage registers an EndFighting handler that fills the
 * shared fields ends and loadingAtEnd, so AssertLost can check that the stage ended exactly once
 * while loading. The JavaHost settings and pay answer set before a click decide which dialog
 * variant and which outcome appear.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ReviveTests
{
    /// <summary>
    /// The role returned by Kit.Stage in StartStage; its PosZ is read before and after running time
    /// to show whether the run goes on.
    /// </summary>
    SimDriving role;
    /// <summary>
    /// Counts EndFighting broadcasts seen since StartStage registered its handler; xUnit makes a
    /// new class instance per test, so it starts at zero each time.
    /// </summary>
    int ends;
    /// <summary>
    /// Whether the first loading screen was up when the latest EndFighting broadcast arrived;
    /// AssertLost requires it to be true.
    /// </summary>
    bool loadingAtEnd;

    // Boots with the jewels given, starts stage 1 with its role (Kit.Stage); then the role falls.
    void StartStage(int jewels)
    {
        TestGame.Boot();
        JewelMgr.Instance.AddJewel(jewels);
        // The handler records the loading state at the moment of the broadcast, not when the
        // asserts run.
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EndFighting, n => { ends++; loadingAtEnd = LoadingUIMgr.IsLoading1; });
        role = Kit.Stage();
        role.SetControllable(false);
    }

    /// <summary>
    /// singleClick picks the prefab variant whose countdown counts OnClick taps (true) or
    /// OnDoubleClick taps (false); one Step lets the panel start before its labels are read.
    /// </summary>
    static GameObject ShowPanel(bool singleClick = true)
    {
        GameObject panel = Object.Instantiate(Prefabs.BuildReviveDlg(singleClick));
        EngineHost.Step();
        return panel;
    }

    /// <summary>
    /// transform.Find returns null for an absent path, so .gameObject throws and a missing child
    /// fails the test at the lookup.
    /// </summary>
    static GameObject Find(GameObject go, string path) { return go.transform.Find(path).gameObject; }
    static string Text(GameObject go, string path) { return Find(go, path).GetComponent<UILabel>().text; }
    static float Fill(GameObject go) { return Find(go, "LeftTime").GetComponent<UISprite>().fillAmount; }
    /// <summary>
    /// SendMessage calls OnClick on every component of the child, with no real input event.
    /// </summary>
    static void Click(GameObject go, string path) { Find(go, path).SendMessage("OnClick"); }

    static GameObject LessJewelDlg()
    {
        // Returns null when no such dialog exists; dlg != null uses Unity's overloaded comparison,
        // which is also false for a destroyed object.
        BelteLor_LessJewelDlg dlg = Object.FindObjectOfType<BelteLor_LessJewelDlg>();
        return dlg != null ? dlg.gameObject : null;
    }

    /// <summary>
    /// The loss outcome: out of the stage, one EndFighting seen while loading, and stage 1's
    /// training section not passed, unlike the EndStage(1, true) path in the abandon test.
    /// </summary>
    void AssertLost()
    {
        Assert.False(SceneManager.IsInStage);
        Assert.Equal(1, ends);
        Assert.True(loadingAtEnd);
        Assert.False(StageManager.Instance.HasStagePassedTrainingSection(1));
    }

    [Fact]
    public void RevivePanel_RevivesByJewelsAndTheRunGoesOn()
    {
        // 12 jewels against a first revive cost of 5: after reviving, 12 - 5 = 7 remain and
        // reviveTimes becomes 1.
        StartStage(12);
        GameObject panel = ShowPanel();
        Assert.Equal("5", Text(panel, "NeedNum"));
        Assert.Equal("12", Text(panel, "CurRevives"));
        Click(panel, "ReviveBtn");
        float z = role.PosZ;
        EngineHost.Run(0.5f);
        // Unity's == treats a destroyed object as null; Assert.Null would still see the non-null
        // reference.
        Assert.True(panel == null);
        Assert.Equal(7, JewelMgr.Instance.jewel);
        Assert.Equal(1, SceneManager.Instance.reviveTimes);
        Assert.True(role.PosZ > z);
        Assert.True(SceneManager.IsInStage);
    }

    [Theory] // The cost shown is the cost charged, clamped to the list's last entry
    [InlineData(1, "10")]
    [InlineData(7, "20")]
    public void RevivePanel_CostFollowsReviveCount(int revives, string cost)
    {
        StartStage(15);
        // Prior revives pick the cost: 1 shows 10, and 7 runs past the list and shows its last
        // entry, 20.
        SceneManager.Instance.reviveTimes = revives;
        GameObject panel = ShowPanel();
        Assert.Equal(cost, Text(panel, "NeedNum"));
        Click(panel, "ReviveBtn");
        EngineHost.Step();
        // With 15 jewels, cost 10 leaves 5; cost 20 is more than held, so nothing is taken and the
        // not-enough-jewels dialog opens instead.
        Assert.Equal(cost == "10" ? 5 : 15, JewelMgr.Instance.jewel);
        Assert.Equal(cost == "20", LessJewelDlg() != null);
    }

    [Theory] // Only the panel's kind of tap shortens the countdown; time-out ends the stage lost
    [InlineData(true, "OnClick", "OnDoubleClick")]
    [InlineData(false, "OnDoubleClick", "OnClick")]
    public void RevivePanel_TapsShortenCountdownToLoss(bool singleClick, string counted, string ignored)
    {
        StartStage(0);
        GameObject panel = ShowPanel(singleClick);
        GameObject area = Find(panel, "EventListener");
        // Nine taps of the kind this variant ignores leave the fill above 0.99.
        for (int i = 0; i < 9; i++) area.SendMessage(ignored);
        EngineHost.Step();
        Assert.True(Fill(panel) > 0.99f);
        // Nine counted taps bring the fill under 0.1 while the stage goes on; the following
        // Run(1f) times it out into a loss.
        for (int i = 0; i < 9; i++) area.SendMessage(counted);
        EngineHost.Step();
        Assert.True(Fill(panel) < 0.1f);
        Assert.True(SceneManager.IsInStage);
        EngineHost.Run(1f);
        Assert.True(panel == null);
        AssertLost();
    }

    [Fact] // Abandon ends the stage lost; leaving the stage destroys the panel before its time-out
    public void RevivePanel_AbandonLosesAndLeavingDestroys()
    {
        StartStage(0);
        GameObject panel = ShowPanel();
        Click(panel, "AbandonBtn");
        EngineHost.Step();
        Assert.True(panel == null);
        AssertLost();

        // A fresh stage 1 with a new panel; EndStage(1, true) ends it passed, and 11 s later the
        // panel is gone, with only that second end counted (2 in all) and no loss of its own.
        StageManager.Instance.StartStage(1);
        panel = ShowPanel();
        StageManager.Instance.EndStage(1, true);
        EngineHost.Run(11f);
        Assert.True(panel == null);
        Assert.Equal(2, ends);
        Assert.True(StageManager.Instance.HasStagePassedTrainingSection(1));
    }

    [Fact]
    public void LessJewelDlg_OpensWhenShort_QuickPayBuysAndRevives()
    {
        StartStage(0);
        // QuickPay "1" hides CloseBtn; the first BuyBtn click gets the default unpaid answer and
        // changes nothing.
        JavaHost.Settings["QuickPay"] = "1";
        GameObject panel = ShowPanel();
        Click(panel, "ReviveBtn");
        EngineHost.Step();
        GameObject dlg = LessJewelDlg();
        Assert.Equal("钻石不足，花费4元即可获得45钻石", Text(dlg, "NeedNum"));
        Assert.Equal("0", Text(dlg, "Jewels"));
        Assert.False(Find(dlg, "CloseBtn").activeSelf);
        Click(dlg, "BuyBtn");
        EngineHost.Step();
        Assert.True(dlg != null && panel != null);
        Assert.Equal(0, JewelMgr.Instance.jewel);
        JavaHost.PayAnswersPaid = true;
        Click(dlg, "BuyBtn");
        EngineHost.Step();
        Assert.True(dlg == null && panel == null);
        // The paid offer gives 45 jewels and the revive takes 5, so 45 - 5 = 40 remain, with
        // reviveTimes at 1.
        Assert.Equal(40, JewelMgr.Instance.jewel);
        Assert.Equal(1, SceneManager.Instance.reviveTimes);
        Assert.True(SceneManager.IsInStage);
    }

    [Theory] // OK without quick pay revives by money, or ends the stage lost when unpaid
    [InlineData(true)]
    [InlineData(false)]
    public void LessJewelDlg_OkWithoutQuickPay(bool paid)
    {
        StartStage(0);
        GameObject panel = ShowPanel();
        Click(panel, "ReviveBtn");
        EngineHost.Step();
        // Without QuickPay, BuyBtn closes both dialogs either way; paid revives and leaves 40
        // jewels, unpaid ends the stage lost.
        JavaHost.PayAnswersPaid = paid;
        Click(LessJewelDlg(), "BuyBtn");
        EngineHost.Step();
        Assert.Null(LessJewelDlg());
        Assert.True(panel == null);
        Assert.Equal(paid ? 40 : 0, JewelMgr.Instance.jewel);
        if (paid)
            Assert.True(SceneManager.IsInStage && ends == 0 && SceneManager.Instance.reviveTimes == 1);
        else
            AssertLost();
    }

    [Theory] // Variant by MM, offer from the host's pay list, button by type, countdown, close answers false
    [InlineData(false, "1", null, "钻石不足，花费4元即可获得45钻石")]
    [InlineData(true, "0", "104-108", "钻石不足，花费2元即可获得20钻石")]
    public void LessJewelDlg_VariantCountdownAndClose(bool mm, string buttonType, string payList, string offer)
    {
        StartStage(0);
        // mm swaps the pay SDK, which picks the JewelLessDlgMM prefab and the tap kind it counts;
        // a host pay list replaces the default offer.
        if (mm) CompileConfig.Instance.iapSDK = PaySDK.YDMM;
        if (payList != null) JavaHost.Settings["getPopupEntityData(7)"] = payList;
        JavaHost.Settings["getButtonType"] = buttonType;
        GameObject panel = ShowPanel();
        Click(panel, "ReviveBtn");
        EngineHost.Step();
        GameObject dlg = LessJewelDlg();
        Assert.Equal(mm ? "JewelLessDlgMM(Clone)" : "JewelLessDlg(Clone)", dlg.name);
        Assert.Equal(offer, Text(dlg, "NeedNum"));
        // getButtonType "1" shows GetBtn instead of BuyBtn; any other value shows BuyBtn.
        Assert.Equal(buttonType == "1", Find(dlg, "GetBtn").activeSelf);
        Assert.Equal(buttonType != "1", Find(dlg, "BuyBtn").activeSelf);

        GameObject area = Find(dlg, "EventListener");
        // Each pass sends both tap kinds, so the countdown shortens for either variant; CloseBtn
        // stays hidden until the countdown ends within the next second.
        for (int i = 0; i < 9; i++)
        {
            area.SendMessage(mm ? "OnDoubleClick" : "OnClick");
            area.SendMessage(mm ? "OnClick" : "OnDoubleClick");
        }
        EngineHost.Step();
        Assert.False(Find(dlg, "CloseBtn").activeSelf);
        EngineHost.Run(1f);
        Assert.True(Find(dlg, "CloseBtn").activeSelf);

        // Closing answers false: only the dialog goes, the panel stays, no revive is counted, and
        // a second revive click reopens the dialog without ending the stage.
        Click(dlg, "CloseBtn");
        EngineHost.Step();
        Assert.True(dlg == null && panel != null);
        Assert.True(SceneManager.IsInStage);
        Assert.Equal(0, SceneManager.Instance.reviveTimes);
        Click(panel, "ReviveBtn");
        EngineHost.Step();
        Assert.NotNull(LessJewelDlg());
        Assert.Equal(0, ends);
    }

    /// <summary>
    /// Makes the offered role the current avatar data, passes results.Add as the tip's answer
    /// callback, and runs 1.1 s of engine time before returning the tip.
    /// </summary>
    static GameObject ShowBuyTip(int roleIndex, List<bool> results)
    {
        CurPlayerData.Instance.avatarData = RoleData.Create(roleIndex);
        GameObject tip = Object.Instantiate(Prefabs.BuildBuyTip());
        tip.GetComponent<BuyTip>().OnShow(results.Add);
        EngineHost.Run(1.1f);
        return tip;
    }

    [Theory] // A role priced in money, and one in jewels
    [InlineData(1, "解锁阿宝只需6元")]
    [InlineData(3, "解锁灯灯只需400钻石")]
    public void BuyTip_BuyMakesRoleOwnedCurrentAndShowsAvatarAtHome(int roleIndex, string text)
    {
        TestGame.Boot();
        // Both price kinds can be met: pay answers paid for the money role, and 400 jewels cover
        // the jewel role.
        JavaHost.PayAnswersPaid = true;
        JewelMgr.Instance.AddJewel(400);
        Transform junct = HomeMgr.Instance.curGo.roleJunct;
        // A known junction position lets the test check that the bought avatar is parented to it
        // and placed at it.
        junct.position = new Vector3(1, 2, 3);
        var results = new List<bool>();
        GameObject tip = ShowBuyTip(roleIndex, results);
        Assert.Equal(text, Text(tip, "Panel/Label"));
        Assert.Equal("购买", Text(tip, "Panel/BuyBtn/Label"));
        Assert.Equal("Role_" + roleIndex + "_1", Find(tip, "Panel/Icon").GetComponent<UISprite>().spriteName);
        Click(tip, "Panel/BuyBtn");
        EngineHost.Step();
        // The answer is delayed: nothing is reported right after the click, and true arrives only
        // after another 1.1 s.
        Assert.Empty(results);
        EngineHost.Run(1.1f);
        Assert.Equal(new[] { true }, results);
        Assert.False(tip.activeSelf);
        Assert.True(RoleManager.Instance.IsAvatarPurchased((uint)roleIndex));
        Assert.Equal((uint)roleIndex, CurPlayerData.Instance.selectedUid);
        Assert.Equal((uint)roleIndex, CurPlayerData.Instance.curRoleUid);
        Avatar avatar = CurPlayerData.Instance.avatar;
        Assert.True(avatar.gameObject.activeSelf);
        Assert.Same(junct, avatar.transform.parent);
        Assert.True(junct.position == avatar.transform.position);
    }

    [Theory] // Price and wording by role and font type; an unpaid buy or a close answers false once
    [InlineData(2, "2", "解锁丁丁只需10元", "领取", false)]
    [InlineData(1, "3", "解锁阿宝只需6元", "确定", true)]
    public void BuyTip_WordingAndFalseAnswers(int roleIndex, string font, string text, string btn, bool close)
    {
        TestGame.Boot();
        // getPopupEntityData(12) sets the font type that picks the button wording; an unpaid buy
        // of role 2 and a close on role 1 both answer false.
        JavaHost.Settings["getPopupEntityData(12)"] = font;
        var results = new List<bool>();
        GameObject tip = ShowBuyTip(roleIndex, results);
        Assert.Equal(text, Text(tip, "Panel/Label"));
        Assert.Equal(btn, Text(tip, "Panel/BuyBtn/Label"));
        Click(tip, close ? "Panel/CloseBtn" : "Panel/BuyBtn");
        EngineHost.Run(2.5f);
        Assert.Equal(new[] { false }, results);
        Assert.False(tip.activeSelf);
        // A buy attempt reaches the host with a call containing "(11"; closing makes no such call.
        Assert.Equal(!close, JavaHost.Calls.Exists(c => c.Contains("(11")));
        Assert.False(RoleManager.Instance.IsAvatarPurchased((uint)roleIndex));
        // The current role stays uid 4, its value after Boot.
        Assert.Equal(4u, CurPlayerData.Instance.curRoleUid);
    }
}
