using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GiftChainTests
{
    static PackChannel Channel { get { return GiftSystem.Instance.GetChannelConfig("Default"); } }

    // passed: the endless stage is passed; exitType "0" closes a pack without asking Select.
    static void Boot(bool passed, string exitType = "0")
    {
        TestGame.Boot(() =>
        {
            PlayerData.SetBool("StagePassed_1", passed);
            JavaHost.Settings["getExitType"] = exitType;
        });
    }

    static T Shown<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    static string Label(Component dlg, string path) { return dlg.transform.Find(path).GetComponent<UILabel>().text; }

    static void Click(Component dlg, string button) { dlg.transform.Find(button).gameObject.SendMessage("OnClick"); }

    static Transform MainUI()
    {
        GameObject ui = Object.Instantiate(Prefabs.BuildMainUIGift());
        EngineHost.Step();
        return ui.transform;
    }

    // EnterGame opens the node dialog: the free pack, then the random pack resolved to a prop pack, then it ends.
    [Fact]
    public void EnterGameShowsEachPackBySubDialog()
    {
        Boot(true);
        var free = Shown<Beltelor_SubPackFree>();
        Assert.Equal("新手礼包", Label(free, "title"));
        Click(free, "CloseBtn");
        Assert.Null(Shown<Beltelor_SubPackFree>());
        var prop = Shown<Beltelor_SubPackProp>();
        Assert.Contains(Label(prop, "title"), new[] { "道具礼包", "金币礼包" });
        Click(prop, "CloseBtn");
        EngineHost.Step();
        Assert.Null(Shown<BelteLor_NodePackdlg>());
        Assert.True(GiftSystem.Instance.HasRecord(Channel.GetPackItem(1)));
    }

    // StartFighting's chain shows its pack only past the endless stage; the stage goes on when the chain ends.
    [Theory, InlineData(true), InlineData(false)]
    public void StartFightingChainGoesOnWhenPacksEnd(bool passed)
    {
        Boot(false);
        PlayerData.SetBool("StagePassed_1", passed);
        SimDriving car = Kit.Stage();
        var prop = Shown<Beltelor_SubPackProp>();
        Assert.Equal(passed, prop != null);
        Assert.Equal(!passed, car.PosZ > 0);
        if (passed)
            Click(prop, "CloseBtn");
        EngineHost.Step();
        Assert.True(car.PosZ > 0);
    }

    // A random pack whose packs are all owned or bought draws nothing; the chain ends and the stage goes on.
    [Fact]
    public void StartFightingChainGoesOnWhenRandomPackIsUsedUp()
    {
        Boot(false);
        PlayerData.SetBool("StagePassed_1", true);
        PackNode.Elem elem = Channel.GetPackNode(GameNode.StartFighting).packList[0];
        elem.type = PackNode.Type.Random;
        elem.packId = 101;
        Channel.GetRandomPack(101).mRealPacks = new List<Int_Int> { new Int_Int(1, 50), new Int_Int(3, 50) };
        GiftSystem.Instance.RecordGift(Channel.GetPackItem(1));
        CommonFunctions.DispatchAward(BaseItem.Create(ItemType.RoleData, 2, 1));
        SimDriving car = Kit.Stage();
        Assert.Null(Shown<BelteLor_NodePackdlg>());
        Assert.True(car.PosZ > 0);
    }

    // A pack shows, then is skipped once its role or pet is owned, and the training-end pack shows only once.
    [Theory]
    [InlineData(GameNode.EndFighting, "SubPackRole", ItemType.RoleData)]
    [InlineData(GameNode.BackToMain, "SubPackPet", ItemType.Pet)]
    [InlineData(GameNode.EndNewTrain, "SubPackProp", null)]
    public void PackSkippedWhenOwnedOrShownOnce(GameNode node, string dlg, ItemType? owned)
    {
        Boot(false);
        GameNodeMessage.Instance.BroadCast(node);
        EngineHost.Step();
        Click(GameObject.Find(dlg).transform, "CloseBtn");
        EngineHost.Step();
        Assert.Null(Shown<BelteLor_NodePackdlg>());
        if (owned != null)
            CommonFunctions.DispatchAward(BaseItem.Create(owned.Value, 2, 1));
        GameNodeMessage.Instance.BroadCast(node);
        EngineHost.Step();
        Assert.Null(GameObject.Find(dlg));
        Assert.Null(Shown<BelteLor_NodePackdlg>());
    }

    // Buying in the chain gives the items (free pack recorded, money paid through billing); the chain goes on as each award list closes.
    [Fact]
    public void BuyingInTheChainGivesItemsThenGoesOn()
    {
        Boot(true);
        Click(Shown<Beltelor_SubPackFree>(), "BuyBtn");
        EngineHost.Step();
        Assert.Equal(2000, PropManager.Instance.GetPropNum(PropManager.GOLD));
        Assert.Equal(10, JewelMgr.Instance.jewel);
        Assert.True(GiftSystem.Instance.HasRecord(Channel.GetPackItem(1)));
        Assert.Null(Shown<Beltelor_SubPackProp>());
        var award = Shown<AwardInfoListDlg>();
        Assert.Equal("金币 x2000\n钻石 x10", Label(award, "Label"));
        Click(award, "CloseBtn");
        JavaHost.PayAnswersPaid = true;
        Click(Shown<Beltelor_SubPackProp>(), "BuyBtn");
        EngineHost.Step();
        Assert.Contains(JavaHost.Calls, c => c.StartsWith("SDKControl.pay("));
        Assert.True(PropManager.Instance.GetPropNum(PropManager.GOLD) > 2000);
        Assert.Equal(1f, Time.timeScale);
        Click(Shown<AwardInfoListDlg>(), "CloseBtn");
        EngineHost.Step();
        Assert.Null(Shown<BelteLor_NodePackdlg>());
    }

    // BuyPack spends the pack's price through ExpendMgr; only a paid pack gives its items and is recorded.
    [Theory]
    [InlineData(PriceType.Jewel, true)]
    [InlineData(PriceType.Money, false)]
    public void BuyPackPaysByPriceType(PriceType type, bool affordable)
    {
        Boot(false);
        PackItem pack = Channel.GetPackItem(8);
        pack.price = BasePrice.Create(type, 4);
        int held = affordable ? 4 : 3;
        PropManager.Instance.AddProp(PropManager.GOLD, held);
        JewelMgr.Instance.AddJewel(held);
        JavaHost.PayAnswersPaid = affordable;
        bool? paid = null;
        GiftSystem.Instance.BuyPack(pack, (ok, list) => paid = ok);
        Assert.Equal(affordable, paid);
        Assert.Equal(affordable, GiftSystem.Instance.HasRecord(pack));
        Assert.Equal(affordable, PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds));
        Assert.Equal(type == PriceType.Gold && affordable ? 0 : held, PropManager.Instance.GetPropNum(PropManager.GOLD));
        Assert.Equal(type == PriceType.Jewel && affordable ? 0 : held, JewelMgr.Instance.jewel);
        Assert.Equal(type == PriceType.Money, JavaHost.Calls.Contains("SDKControl.pay(4, )"));
        Assert.False(LoadingUIMgr.IsLoading3);
    }

    // With the host's exit type set, closing asks Select: no closes, yes buys; a failed pay also closes, and the stage goes on.
    [Theory, InlineData(false), InlineData(true)]
    public void ClosingAsksSelectFirst(bool buy)
    {
        Boot(false, "1");
        PlayerData.SetBool("StagePassed_1", true);
        SimDriving car = Kit.Stage();
        var prop = Shown<Beltelor_SubPackProp>();
        Click(prop, "CloseBtn");
        EngineHost.Step();
        var select = Shown<SelectDlg>();
        Assert.Equal("确定放弃这个礼包吗？", Label(select, "Label"));
        Assert.True(prop.gameObject.activeSelf);
        Click(select, buy ? "OkBtn" : "CancelBtn");
        EngineHost.Step();
        Assert.Equal(buy, JavaHost.Calls.Contains("SDKControl.pay(3, )"));
        Assert.Null(Shown<Beltelor_SubPackProp>());
        Assert.Null(Shown<AwardInfoListDlg>());
        Assert.True(car.PosZ > 0);
    }

    // The main menu shows the role, pet and time buttons; the role pack buys through ExpendMgr and gives the shown roles.
    [Fact]
    public void MainMenuRoleButtonBuysTheShownRoles()
    {
        Boot(false);
        Transform ui = MainUI();
        foreach (string btn in new[] { "roleGiftBtn", "petGiftBtn", "timeGiftBtn" })
            Assert.True(ui.Find(btn).gameObject.activeSelf);
        Click(ui, "roleGiftBtn");
        var role = Shown<Beltelor_SubPackRole>();
        Assert.Equal("仅需10元", Label(role, "scaleInfo"));
        JavaHost.PayAnswersPaid = true;
        Click(role, "BuyBtn");
        EngineHost.Step();
        Assert.Equal("阿宝 x1\n丁丁 x1\n灯灯 x1", Label(Shown<AwardInfoListDlg>(), "Label"));
        for (int i = 1; i <= 3; i++)
            Assert.NotEqual(0u, RoleManager.Instance.GetAvatarUidByIndex(i));
    }

    // A closed hour, a lost rate roll or a past due time keeps each main menu button hidden.
    [Fact]
    public void MainMenuButtonsFollowHourRateAndDueTime()
    {
        Boot(false);
        Channel.GetPackNode(GameNode.MainRoleGift).popupTimes = new string('0', 24);
        Channel.GetPackNode(GameNode.MainPetGift).rate = -1;
        Channel.GetPackItem(5).dueTime = DateTime.Now.AddSeconds(-1);
        Transform ui = MainUI();
        foreach (string btn in new[] { "roleGiftBtn", "petGiftBtn", "timeGiftBtn" })
            Assert.False(ui.Find(btn).gameObject.activeSelf);
    }

    // The pet and time pack dialogs give their shown items only when paid, and hide either way.
    [Theory, InlineData("petGiftBtn", true), InlineData("timeGiftBtn", true), InlineData("petGiftBtn", false)]
    public void MainMenuPackDialogsGiveShownItemsWhenPaid(string btn, bool paid)
    {
        Boot(false);
        Click(MainUI(), btn);
        Component dlg = btn == "petGiftBtn" ? (Component)Shown<Beltelor_SubPackPet>() : Shown<Beltelor_SubPackTime>();
        JavaHost.PayAnswersPaid = paid;
        Click(dlg, "BuyBtn");
        EngineHost.Step();
        Assert.Equal(paid, PetManager.Instance.isOwnPet(3, 1));
        Assert.Equal(paid, Shown<AwardInfoListDlg>() != null);
        Assert.False(dlg.gameObject.activeSelf);
    }

    // The free pack shown alone shows its items; confirm gives them, records the pack and finishes. With no items each pack dialog only finishes.
    [Fact]
    public void FreePackConfirmGivesItemsAndRecords()
    {
        Boot(false);
        PackItem pack = Channel.GetPackItem(1);
        int calls = 0;
        GiftSystem gift = GiftSystem.Instance;
        foreach (var show in new Action<List<BaseItem>, Action, PackItem>[] { gift.ShowFreePackDlg, gift.ShowRolePackDlg, gift.ShowPetPackDlg, gift.ShowTimePackDlg })
            show(null, () => calls++, pack);
        Assert.Equal(4, calls);
        Assert.Null(Shown<BelteLor_SubPack>());
        bool finished = false;
        GiftSystem.Instance.ShowFreePackDlg(new List<BaseItem>(pack.items), () => finished = true, pack);
        var free = Shown<Beltelor_SubPackFree>();
        Assert.Equal("x2000", Label(free, "Item0/Num"));
        Assert.True(free.transform.Find("Item0/Tip").gameObject.activeSelf);
        Click(free, "BuyBtn");
        EngineHost.Step();
        Click(Shown<AwardInfoListDlg>(), "CloseBtn");
        Assert.True(finished);
        Assert.True(GiftSystem.Instance.HasRecord(pack));
        Assert.Equal(2000, PropManager.Instance.GetPropNum(PropManager.GOLD));
    }

    // The main menu's time pack counts down its days; prop 2002 in it shows the explanation, and it closes.
    [Fact]
    public void TimePackShowsDaysLeft()
    {
        Boot(false);
        Channel.GetPackItem(5).items[2] = BaseItem.Create(ItemType.Prop, 2002, 3);
        Click(MainUI(), "timeGiftBtn");
        EngineHost.Step();
        int days = (Channel.GetPackItem(5).dueTime - DateTime.Now).Days;
        var time = Shown<Beltelor_SubPackTime>();
        Assert.Equal("剩余" + days + "天", Label(time, "Timelabel"));
        Assert.True(time.transform.Find("Explain").gameObject.activeSelf);
        Click(time, "CloseBtn");
        EngineHost.Step();
        Assert.False(time.gameObject.activeSelf);
    }

    // Within a day the countdown reads hh:mm:ss; a pack that keeps its due time hides it.
    [Theory]
    [InlineData(3 * 3600 + 4 * 60 + 5.5, true, "03:04:05")]
    [InlineData(3600, false, null)]
    public void TimePackCountdown(double seconds, bool ignoreDue, string text)
    {
        Boot(false);
        PackItem pack = Channel.GetPackItem(5);
        pack.dueTime = DateTime.Now.AddSeconds(seconds);
        pack.ignoreDueTime = ignoreDue;
        GiftSystem.Instance.ShowTimePackDlg(new List<BaseItem>(pack.items), null, pack);
        EngineHost.Step();
        Transform label = Shown<Beltelor_SubPackTime>().transform.Find("Timelabel");
        Assert.Equal(ignoreDue, label.gameObject.activeSelf);
        if (ignoreDue)
            Assert.Equal(text, label.GetComponent<UILabel>().text);
    }

    // In a node chain the time pack closes itself past its due time and is skipped when its role or pet is owned.
    [Theory]
    [InlineData(60, null, true)]
    [InlineData(-1, null, false)]
    [InlineData(60, ItemType.RoleData, false)]
    [InlineData(60, ItemType.Pet, false)]
    public void TimePackInChainSkipsExpiredAndOwned(int seconds, ItemType? owned, bool shown)
    {
        Boot(false);
        Channel.GetPackNode(GameNode.EnterShop).packList[0].packId = 5;
        Channel.GetPackItem(5).dueTime = DateTime.Now.AddSeconds(seconds);
        if (owned != null)
            CommonFunctions.DispatchAward(BaseItem.Create(owned.Value, 3, 1));
        GameNodeMessage.Instance.BroadCast(GameNode.EnterShop);
        EngineHost.Step();
        Assert.Equal(shown, Shown<Beltelor_SubPackTime>() != null);
        Assert.Equal(shown, Shown<BelteLor_NodePackdlg>() != null);
    }
}
