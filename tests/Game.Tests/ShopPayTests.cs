/*
 * Exercises the store window, its rows and the pay layer against the booted game, with JavaHost's
 * Settings, PayAnswersPaid and Calls log between the code and the host platform. OpenStore goes
 * through the shop button's HandOnShop and one Step. Rows are found by their Name label, and
 * clicks go as OnClick messages to named children. The later tests call ExpendMgr and PayUtil
 * directly. They check gold and jewel spending, matching a jewel offer to a need, mapping the
 * host's default operator id, and sending exit, login and pay calls to the host.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopPayTests
{
    static BelteLor_StoreWindow OpenStore()
    {
        // Opening through the shop button fires the EnterShop broadcast that the first test
        // records.
        new GameObject("ShopBtn").AddComponent<UIBtnShop>().HandOnShop();
        EngineHost.Step();
        return Object.FindObjectOfType<BelteLor_StoreWindow>();
    }

    static void Click(Component c, string child)
    {
        c.transform.Find(child).gameObject.SendMessage("OnClick");
    }

    static T Part<T>(Component c, string child) where T : Component
    {
        return c.transform.Find(child).GetComponent<T>();
    }

    static BelteLor_ShopItem Row(string name)
    {
        // Single throws unless exactly one row has that name, so a duplicated or absent row fails
        // here.
        return Object.FindObjectsOfType<BelteLor_ShopItem>().Single(r => Part<UILabel>(r, "Name").text == name);
    }

    /// <summary>
    /// Gold is the PropManager count under its GOLD id.
    /// </summary>
    static int Gold { get { return PropManager.Instance.GetPropNum(PropManager.GOLD); } }

    [Fact]
    public void ShopButtonOpensPropsTab_StoreTabListsItsRows_BackGoesHome()
    {
        TestGame.Boot();
        var nodes = new List<GameNode>();
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterShop, nodes.Add);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.BackToMain, nodes.Add);
        BelteLor_StoreWindow store = OpenStore();

        // The window opens on the props tab: four prop rows, none from the store tab, and PropBtn
        // disabled as the current tab while StoreBtn stays enabled.
        Assert.Equal(4, Object.FindObjectsOfType<BelteLor_StorePropContent>().Length);
        Assert.Empty(Object.FindObjectsOfType<BelteLor_StoreShopContent>());
        Assert.False(Part<UIButton>(store, "PropBtn").enabled);
        Assert.True(Part<UIButton>(store, "StoreBtn").enabled);

        // A tab click swaps the rows at once, with no Step: nine store rows and no prop rows.
        Click(store, "StoreBtn");
        Assert.Equal(9, Object.FindObjectsOfType<BelteLor_StoreShopContent>().Length);
        Assert.Empty(Object.FindObjectsOfType<BelteLor_StorePropContent>());
        Assert.False(Part<UIButton>(store, "StoreBtn").enabled);
        Click(store, "PropBtn");
        Assert.Equal(4, Object.FindObjectsOfType<BelteLor_StorePropContent>().Length);
        Assert.Empty(Object.FindObjectsOfType<BelteLor_StoreShopContent>());

        // Back destroys the window after a Step, loads the home prefab, and broadcasts BackToMain
        // after EnterShop, in that order.
        store.BackBtnHander();
        EngineHost.Step();
        Assert.True(store == null);
        Assert.NotNull(GameObject.Find("Home(Clone)"));
        Assert.Equal(new[] { GameNode.EnterShop, GameNode.BackToMain }, nodes);
    }

    [Fact]
    public void RowsLaidOutTopDown_UpAndDownScrollWithinContent_TabResetsToTop()
    {
        TestGame.Boot();
        BelteLor_StoreWindow store = OpenStore();
        BelteLor_StoreContent content = Object.FindObjectOfType<BelteLor_StoreContent>();
        Transform view = content.transform.Find("ScrollView");
        var ys = Enumerable.Range(0, view.childCount).Select(i => view.GetChild(i).localPosition.y);
        // Rows start at y 128 and step down by 164.
        Assert.Equal(new[] { 128f, -36f, -200f, -364f }, ys);
        Assert.Equal("永久双倍金币", Part<UILabel>(view.GetChild(0), "Name").text);

        // Each Up moves the view 30 over a second; eight more presses would reach 270 but stop at
        // 4 * 164 - 20 - 400 = 236.
        content.UpBtnHander();
        EngineHost.Run(1f);
        Assert.Equal(30f, view.localPosition.y, 2);
        for (int i = 0; i < 8; i++) { content.UpBtnHander(); EngineHost.Run(1f); }
        Assert.Equal(4 * 164 - 20 - 400, view.localPosition.y, 2);
        // One Down from 236 gives 206; further presses stop at 0.
        content.DownBtnHander();
        EngineHost.Run(1f);
        Assert.Equal(206f, view.localPosition.y, 2);
        for (int i = 0; i < 8; i++) { content.DownBtnHander(); EngineHost.Run(1f); }
        Assert.Equal(0f, view.localPosition.y, 2);

        content.UpBtnHander();
        EngineHost.Run(1f);
        // Switching tabs and back resets both the view position and the panel's clip offset to the
        // top.
        Click(store, "StoreBtn");
        Click(store, "PropBtn");
        Assert.Equal(0f, view.localPosition.y, 2);
        Assert.Equal(Vector2.zero, view.GetComponent<UIPanel>().clipOffset);
    }

    [Fact] // A row with no background shows all the same
    public void RowShowsMoneyGoldJewelOrBoughtPrice_JewelBackground()
    {
        TestGame.Boot();
        // Owning double gold beforehand makes that row show as bought.
        PersisitentAttribute.Instance.SetPersistentAttr(PersistentFlags.PersistentDoubleGolds);
        BelteLor_StoreWindow store = OpenStore();

        BelteLor_ShopItem gold = Row("冲刺");
        Assert.Equal("500", Part<UILabel>(gold, "Price").text);
        Assert.Equal("CoinIcon", Part<UISprite>(gold, "PriceIcon").spriteName);
        // A gold price shows the coin icon, with the label at x 20.
        Assert.Equal(20f, Part<UILabel>(gold, "Price").transform.localPosition.x);
        Assert.True(Part<BoxCollider>(gold, "BuyBtn").enabled);

        BelteLor_ShopItem bought = Row("永久双倍金币");
        // A bought row shows the localized IAP_LAB_HAS text in grey, a grey button sprite, no
        // icon, and a disabled collider so it can't be bought again.
        Assert.Equal(Localization.Get("IAP_LAB_HAS"), Part<UILabel>(bought, "Price").text);
        Assert.Equal((Color)new Color32(116, 113, 83, 255), Part<UILabel>(bought, "Price").color);
        Assert.Equal("Btn_buy_gray", Part<UISprite>(bought, "BuyBtn").spriteName);
        Assert.False(Part<UISprite>(bought, "PriceIcon").enabled);
        Assert.False(Part<BoxCollider>(bought, "BuyBtn").enabled);

        Click(store, "StoreBtn");
        BelteLor_ShopItem jewel = Row("5000金币");
        Assert.Equal("10", Part<UILabel>(jewel, "Price").text);
        // Jewel-priced rows keep their own background, while money rows hide the icon and use
        // Jewel_Bg.
        Assert.NotEqual("Jewel_Bg", Part<UISprite>(jewel, "Bg").spriteName);
        foreach (var c in new[] { ("20钻石", "¥2"), ("260钻石", "¥20") })
        {
            BelteLor_ShopItem money = Row(c.Item1);
            Assert.Equal(c.Item2, Part<UILabel>(money, "Price").text);
            Assert.False(Part<UISprite>(money, "PriceIcon").enabled);
            Assert.Equal("Jewel_Bg", Part<UISprite>(money, "Bg").spriteName);
        }
        BelteLor_ShopItem noBg = Row("20钻石");
        // Clearing propBg and rerunning OnEnable checks the row still fills its price without a
        // background.
        Prefabs.SetField(noBg, "propBg", null);
        noBg.OnEnable();
        Assert.Equal("¥2", Part<UILabel>(noBg, "Price").text);
        Assert.Equal(Color.red, Part<UILabel>(Row("80000金币"), "Desc").color);
    }

    [Fact]
    public void BuyingRowSpendsGivesAndShowsAwardList_NotEnoughGivesNothing()
    {
        TestGame.Boot();
        // 700 gold covers one 500-gold buy, leaving 200 and adding one of prop 401; the second buy
        // finds 200 short and changes nothing, with no award list.
        PropManager.Instance.AddProp(PropManager.GOLD, 700);
        OpenStore();
        BelteLor_ShopItem row = Row("冲刺");
        Click(row, "BuyBtn");
        EngineHost.Step();
        Assert.Equal(200, Gold);
        Assert.Equal(1, PropManager.Instance.GetPropNum(401));
        AwardInfoListDlg award = Object.FindObjectOfType<AwardInfoListDlg>();
        Assert.NotNull(award);
        award.HandOnClose();
        EngineHost.Step();
        Assert.Null(Object.FindObjectOfType<AwardInfoListDlg>());

        Click(row, "BuyBtn");
        EngineHost.Step();
        Assert.Equal(200, Gold);
        Assert.Equal(1, PropManager.Instance.GetPropNum(401));
        Assert.Null(Object.FindObjectOfType<AwardInfoListDlg>());
    }

    [Fact]
    public void MoneyRowPaysThroughBilling_UnpaidGivesNothing_PaidGivesWithoutAwardList()
    {
        TestGame.Boot();
        OpenStore();
        BelteLor_ShopItem row = Row("永久双倍金币");
        Click(row, "BuyBtn");
        EngineHost.Step();
        // A money row calls the host's pay with code 8 and logs a pay event; unpaid, it grants
        // nothing, keeps the ¥8 price, and leaves no loading screen with timeScale at 1.
        Assert.Contains("SDKControl.pay(8, )", JavaHost.Calls);
        Assert.Contains("JXAvos.onEvent(Pay, 8)", JavaHost.Calls);
        Assert.False(PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds));
        Assert.Equal("¥8", Part<UILabel>(row, "Price").text);
        Assert.False(LoadingUIMgr.IsLoading3);
        Assert.Equal(1f, Time.timeScale);

        // Paid grants the flag with no award list, and the row turns to bought.
        JavaHost.PayAnswersPaid = true;
        Click(row, "BuyBtn");
        EngineHost.Step();
        Assert.True(PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds));
        Assert.Null(Object.FindObjectOfType<AwardInfoListDlg>());
        Assert.Equal(Localization.Get("IAP_LAB_HAS"), Part<UILabel>(row, "Price").text);
        Assert.False(Part<BoxCollider>(row, "BuyBtn").enabled);
    }

    [Fact] // With the host's custom order the order goes to its PayUtil, and the paid answer reaches the callback
    public void CustomOrderGoesToHostPayUtilAndAnswerReachesItsCallback()
    {
        TestGame.Boot();
        JavaHost.Settings["CustomOrder"] = "1";
        JavaHost.PayAnswersPaid = true;
        // The loading screen and pause are set first, so the asserts show the paid answer clears
        // both.
        LoadingUIMgr.showLoading3();
        Global.Instance.Pause();
        bool? got = null;
        PayUtil.Instance.Order(104, r => got = r);
        Assert.True(got);
        Assert.False(LoadingUIMgr.IsLoading3);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("PayUtil.Order(104)", JavaHost.Calls);
        Assert.Contains("JXAvos.onEvent(Pay, 2)", JavaHost.Calls);
    }

    [Theory]
    [InlineData(null, PaySDK.NONE)]
    [InlineData("2", PaySDK.YDMM)]
    [InlineData("3", PaySDK.YDJD)]
    [InlineData("4", PaySDK.Unicom_Blend)]
    [InlineData("5", PaySDK.Telcom_Blend)]
    public void GetValidOperatorMapsHostDefaultId(string id, PaySDK expected)
    {
        TestGame.Boot();
        // With no GetDefaultID setting the operator is NONE; ids 2 to 5 map to the four SDK values
        // in the cases.
        if (id != null)
            JavaHost.Settings["GetDefaultID"] = id;
        Assert.Equal(expected, PayUtil.Instance.GetValidOperator());
    }

    [Fact] // When the channel handles exit, the back key exits through it with no dialog; the exit also runs at quit
    public void BackKeyExitsThroughChannel_ExitGameRunsAtQuit()
    {
        TestGame.Boot();
        JavaHost.Settings["exitGameUseChannel"] = "1";
        // With exitGameUseChannel "1", Escape calls the host's ExitGame once and shows no ExitDlg;
        // quitting calls it a second time.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Assert.Null(GameObject.Find("ExitDlg(Clone)"));
        Assert.Single(JavaHost.Calls, "PayUtil.ExitGame()");
        // Login, pause and more-games each log their own host call.
        PayUtil.Instance.SDKLogin();
        PayUtil.Instance.GamePause();
        PayUtil.Instance.MoreGame();
        Assert.Subset(new HashSet<string>(JavaHost.Calls), new HashSet<string> { "PayUtil.SDKLogin()", "PayUtil.GamePause()", "PayUtil.MoreGame()" });
        EngineHost.ApplicationQuit();
        Assert.Equal(2, JavaHost.Calls.Count(c => c == "PayUtil.ExitGame()"));
    }

    [Theory]
    [InlineData(PriceType.Gold, 600, 500, true, 100)]
    [InlineData(PriceType.Gold, 400, 500, false, 400)]
    [InlineData(PriceType.Jewel, 40, 30, true, 10)]
    [InlineData(PriceType.Jewel, 20, 30, false, 20)]
    public void BuySpendsGoldOrJewelsOnlyWhenEnough(PriceType type, int have, int cost, bool ok, int left)
    {
        TestGame.Boot();
        if (type == PriceType.Gold)
            PropManager.Instance.AddProp(PropManager.GOLD, have);
        else
            JewelMgr.Instance.AddJewel(have);
        bool? got = null;
        // Gold or jewels are taken only when the amount held covers the cost (600 - 500 = 100, 40
        // - 30 = 10); a short amount stays untouched, the callback gets false, and no pay call
        // reaches the host.
        ExpendMgr.instance.Buy(string.Empty, BasePrice.Create(type, cost), r => got = r, false, false);
        Assert.Equal(ok, got);
        Assert.Equal(left, type == PriceType.Gold ? Gold : JewelMgr.Instance.jewel);
        Assert.DoesNotContain(JavaHost.Calls, c => c.Contains("pay"));
    }

    [Fact]
    public void BuyJewelByNumPaysMatchedOfferAndAddsItsJewels()
    {
        TestGame.Boot();
        bool? got = null;
        // A need of 50 pays offer 106; unpaid gives false and no jewels, paid gives true and 70
        // jewels.
        ExpendMgr.instance.BuyJewelByNum(50, r => got = r);
        Assert.False(got);
        Assert.Equal(0, JewelMgr.Instance.jewel);
        Assert.Contains("SDKControl.pay(106, )", JavaHost.Calls);

        JavaHost.PayAnswersPaid = true;
        ExpendMgr.instance.BuyJewelByNum(50, r => got = r);
        Assert.True(got);
        Assert.Equal(70, JewelMgr.Instance.jewel);
    }

    [Theory]
    [InlineData(null, 45, 105)]
    [InlineData(null, 300, 108)]
    [InlineData("108-104-1", 10, 104)]
    [InlineData("1-2", 10, 0)]
    public void GetMatchedIapPicksSmallestCoveringOfferElseLargest(string list, int need, int code)
    {
        TestGame.Boot();
        if (list != null)
            JavaHost.Settings["getPopupEntityData(7)"] = list;
        // The default revive list gives 105 for 45 and its largest, 108, when none covers 300; the
        // host list "108-104-1" gives 104 for 10, and "1-2" yields null.
        PurchaseData offer = ExpendMgr.instance.GetMatchedIap(AndroidUtil.Instance.getRevivePayList(), need);
        if (code == 0)
        {
            Assert.Null(offer);
            return;
        }
        Assert.Equal(PriceType.Money, offer.price.priceType);
        Assert.Equal(code, offer.price.val);
        // The offer's item is jewels, and its count comes from IAPMgr's entry for that code.
        Assert.Equal(IAPMgr.instance.getItem(code).jewels, offer.item.num);
        Assert.Equal(PropManager.JEWEL, offer.item.id);
    }
}
