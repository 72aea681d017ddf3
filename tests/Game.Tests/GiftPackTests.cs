/*
 * These tests feed the gift system pack configurations and check how it reads them, writes them
 * back and answers questions about them. Each test boots a fresh game, usually after writing a
 * small pack file into the dynamic data folder so that GiftSystem loads it at start. The tests
 * then work through the channel, node, pack and random-pack objects it exposes. They cover the
 * owned and bought checks, the node codes, persisted records, reloads and purges, and the
 * GiftConfig hashtable conversion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using NSGiftSystem;
using UnityEngine;
using Xunit;

public class GiftPackTests
{
    /// <summary>
    /// Popup-time masks with one character per hour, open in every hour or closed in every hour.
    /// BackToMain uses Off, which gives node code 4.
    /// </summary>
    static readonly string On = new string('1', 24), Off = new string('0', 24);
    /// <summary>
    /// The Default channel has four packs. Pack 1 expired in 2020, pack 2 is repeatable and
    /// Jewel-priced with ignoreDue, pack 3 is due in 2099 with its own button label, and pack 4 has
    /// no price or date. It also has a random pack 100 weighted 30/70 over packs 1 and 3, and one
    /// node for each IsValidNode code. A second channel holds only pack 9.
    /// </summary>
    static readonly string Packs = $@"<root><channel ID=""Default""><packs>
<pack ID=""1"" name=""A"" type=""Free"" repeat=""0"" primePrice=""p"" line=""0"" salePrice=""s"" dueDate=""2020/1/2 3:04:05""><item type=""RoleData"" ID=""4"" count=""1""/></pack>
<pack ID=""2"" name=""B"" type=""Role"" repeat=""1"" priceType=""Jewel"" price=""9"" primePrice=""p"" line=""1"" salePrice=""s"" ignoreDue=""true""><item type=""RoleData"" ID=""2"" count=""1""/></pack>
<pack ID=""3"" name=""C"" type=""Prop"" repeat=""0"" priceType=""Money"" price=""3"" primePrice=""p"" line=""1"" salePrice=""s"" btnLabel=""Go"" dueDate=""2099-1-2 03:04:05""><item type=""Prop"" ID=""10001"" count=""1""/></pack>
<pack ID=""4"" name=""D"" type=""Prop"" repeat=""0"" primePrice=""p"" line=""0"" salePrice=""s""><item type=""Prop"" ID=""1"" count=""5""/><item type=""RoleData"" ID=""4"" count=""1""/></pack>
</packs><Randoms><pack ID=""100"" name=""R""><RandomItem id=""1"" rate=""30""/><RandomItem id=""3"" rate=""70""/></pack></Randoms><nodes>
<node name=""EnterShop"" rate=""100"" popupTime=""{On}""><packid id=""3"" type=""Normal"" rate=""100""/><packid id=""1"" type=""Normal"" rate=""100""/><packid id=""100"" type=""Random"" rate=""100""/></node>
<node name=""EnterGame"" rate=""100"" popupTime=""{On}""/>
<node name=""EndFighting"" rate=""0"" popupTime=""{On}""><packid id=""3"" type=""Normal"" rate=""100""/></node>
<node name=""ExitGame"" rate=""0.001"" popupTime=""{On}""><packid id=""3"" type=""Normal"" rate=""100""/></node>
<node name=""BackToMain"" rate=""100"" popupTime=""{Off}""><packid id=""3"" type=""Normal"" rate=""100""/></node>
</nodes></channel><channel ID=""Xiaomi""><packs><pack ID=""9"" name=""X"" type=""Free"" primePrice=""p"" salePrice=""s""><item type=""Prop"" ID=""1"" count=""1""/></pack></packs></channel></root>";

    /// <summary>
    /// The file must exist before GiftSystem loads, so callers write it inside TestGame.Boot's
    /// setup callback.
    /// </summary>
    static void WritePacks(string xml)
    {
        string dir = Path.Combine(Application.persistentDataPath, "Dynamic");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "packs.xml"), xml);
    }

    static PackChannel BootWithPacks()
    {
        TestGame.Boot(() => WritePacks(Packs));
        return GiftSystem.Instance.GetChannelConfig("Default");
    }

    /// <summary>
    /// Parses text as UTF-8 bytes, which lets the tests check that GiftSystem.ToString output reads
    /// back into an equal config.
    /// </summary>
    static PackConfig Reparse(string text)
    {
        return GiftSystem.ParsePackConfig(Encoding.UTF8.GetBytes(text));
    }

    // The shipped packs.xml is loaded at the start, and written back it reads the same.
    [Fact]
    public void ShippedPacksLoadAndWriteBack()
    {
        // Boots without a written file, so the shipped packs.xml is used.
        TestGame.Boot();
        GiftSystem gift = GiftSystem.Instance;
        PackChannel ch = gift.GetChannelConfig("Default");
        Assert.Equal(10, ch.nodes.Count);
        Assert.Equal(new[] { 2, 7 }, ch.GetRandomPack(101).mRealPacks.Select(r => r.i1));
        Assert.Equal(new DateTime(2035, 12, 31, 23, 59, 59), ch.GetPackItem(5).dueTime);
        Assert.True(ch.GetPackItem(5).ignoreDueTime);
        // The text must be a fixed point: parse it, write it again, and it should come out
        // identical.
        string text = gift.ToString();
        Assert.Equal(text, PackToXml.ToXml(Reparse(text)).ToString());
    }

    // A written file's channels, due dates, labels and prices, and its write-back read again.
    [Fact]
    public void WrittenPacksParseAndRoundTrip()
    {
        PackChannel ch = BootWithPacks();
        GiftSystem gift = GiftSystem.Instance;
        // An unknown channel name falls back to the Default channel object itself, not a copy.
        Assert.Same(ch, gift.GetChannelConfig("Huawei"));
        Assert.Equal(9, gift.GetChannelConfig("Xiaomi").pack[0].id);
        PackItem[] p = ch.pack;
        // Both date formats are accepted: slashes with a one-digit hour, and dashes with zero
        // padding.
        Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), p[0].dueTime);
        Assert.Equal(new DateTime(2099, 1, 2, 3, 4, 5), p[2].dueTime);
        // Pack 2 has no dueDate, so it gets a due time 20 years from now; only the year is
        // checked, to stay clear of the clock moving during the test.
        Assert.Equal(DateTime.Now.Year + 20, p[1].dueTime.Year);
        Assert.Equal(new[] { false, true, false, false }, p.Select(x => x.ignoreDueTime));
        // Packs without btnLabel get the default label, and pack 3 keeps "Go".
        Assert.Equal(new[] { "购买", "购买", "Go", "购买" }, p.Select(x => x.btnLabel));
        // A pack with no priceType gets a null price. In the round-trip projection below, `?.val`
        // makes this null show as empty.
        Assert.Null(p[0].price);
        Assert.Equal(PriceType.Jewel, p[1].price.priceType);
        Assert.Equal(9, p[1].price.val);

        PackChannel again = Reparse(gift.ToString()).GetChannelConfig("Default");
        Func<PackItem, string> pack = x => $"{x.id} {x.type} {x.repeat} {x.line} {x.dueTime:s} {x.ignoreDueTime} {x.btnLabel} {x.price?.val} {x.items.Length}";
        Assert.Equal(p.Select(pack), again.pack.Select(pack));
        Assert.Equal(new[] { "1:30", "3:70" }, again.randomPacks[0].mRealPacks.Select(r => r.i1 + ":" + r.i2));
        // EnterGame has no packid children, so its packList may be null; it is compared as an
        // empty list.
        Func<PackNode, string> node = n => n.node + " " + n.rate + " " + n.popupTimes + " "
            + string.Join(",", (n.packList ?? new List<PackNode.Elem>()).Select(e => $"{e.type}{e.packId}/{e.rate}"));
        Assert.Equal(ch.nodes.Values.Select(node), again.nodes.Values.Select(node));
    }

    // Records of repeatable packs reset at Enable, nodes registered, Disable, and records kept across a restart.
    [Fact]
    public void RecordsNodesAndRestart()
    {
        // The record string is set before boot. Enabling the system then drops pack 2's record and
        // keeps pack 3's, leaving "3,".
        TestGame.Boot(() => PlayerData.SetString("Key_PackRecord", "2,3,"));
        GiftSystem gift = GiftSystem.Instance;
        PackChannel ch = gift.GetChannelConfig("Default");
        Assert.True(gift.Enable);
        Assert.Equal("3,", PlayerData.GetString("Key_PackRecord", ""));
        Assert.True(gift.HasRecord(ch.GetPackItem(3)));
        gift.RecordGift(ch.GetPackItem(4));

        var shown = new List<int>();
        // Wraps ShowUI to log the pack ids it is handed while still calling the original, so the
        // chain runs as it would in the game.
        var show = gift.ShowUI;
        gift.ShowUI = (packs, done) => { shown.AddRange(packs.Select(e => e.packId)); show(packs, done); };
        GameNodeMessage.Instance.BroadCast(GameNode.EnterShop);
        // With the shipped config and these records, EnterShop offers exactly pack 6.
        Assert.Equal(new[] { 6 }, shown);
        gift.Enable = false;
        GameNodeMessage.Instance.BroadCast(GameNode.EnterShop);
        Assert.Single(shown);

        // Quits and starts the host again, which builds a new GiftSystem. Records made before the
        // quit, such as pack 4's, must come back from PlayerData, while Enable is turned on again.
        EngineHost.ApplicationQuit();
        Host.Start(Application.persistentDataPath);
        Assert.NotSame(gift, GiftSystem.Instance);
        Assert.True(GiftSystem.Instance.Enable);
        Assert.True(GiftSystem.Instance.HasRecord(ch.GetPackItem(4)));
        Assert.True(GiftSystem.Instance.HasRecord(ch.GetPackItem(3)));
        Assert.False(GiftSystem.Instance.HasRecord(ch.GetPackItem(1)));
    }

    // A finished resource update reloads the packs with the nodes registered once; a purged system handles none.
    [Fact]
    public void ReloadRegistersNodesOnce_PurgeDropsThem()
    {
        TestGame.Boot();
        GiftSystem gift = GiftSystem.Instance;
        var shown = new List<int>();
        // This ShowUI only counts calls and never calls done, so each broadcast adds exactly one
        // entry.
        gift.ShowUI = (packs, done) => shown.Add(packs.Count);
        ((Action<bool>)typeof(DynamicResources).GetField("OnFinish", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))(true);
        EngineHost.Step();
        Assert.True(gift.Enable);
        GameNodeMessage.Instance.BroadCast(GameNode.EnterShop);
        // One entry after one broadcast shows the reload did not register the node handler a
        // second time.
        Assert.Single(shown);
        ((IPurge)gift).PrePurge();
        GameNodeMessage.Instance.BroadCast(GameNode.EnterShop);
        Assert.Single(shown);
    }

    // The pay SDKs without packs, and a packs file that does not read, leave the system off; nodes just finish.
    [Theory]
    [InlineData(PaySDK.YDMM, null)]
    [InlineData(PaySDK.YDJD, null)]
    [InlineData(PaySDK.Unicom_Blend, null)]
    [InlineData(PaySDK.Telcom_Blend, null)]
    [InlineData(PaySDK.NONE, "<root><channel ID=")]
    public void NoConfigLeavesGiftsOff(PaySDK sdk, string file)
    {
        // The SDK is set before boot. For PaySDK.NONE the file is cut off mid-attribute, so
        // parsing fails and the system stays off.
        TestGame.Boot(() => { CompileConfig.Instance.iapSDK = sdk; if (file != null) WritePacks(file); });
        GiftSystem gift = GiftSystem.Instance;
        Assert.False(gift.Enable);
        bool done = false;
        // With the system off, done must be called right away, because the assert follows with no
        // engine step.
        gift.ShowPackDlg(GameNode.EnterShop, "Default", () => done = true);
        Assert.True(done);
    }

    // PackChecker's owned/bought codes and GetValidPackIndex over a node's normal and random packs.
    [Fact]
    public void CheckerAndValidPackIndex()
    {
        PackChannel ch = BootWithPacks();
        GiftSystem gift = GiftSystem.Instance;
        var checker = new PackChecker();
        PackNode shop = ch.GetPackNode(GameNode.EnterShop);
        // A null pack gets code 0, the same as a pack that can be offered.
        Assert.Equal(0, checker.CheckNormal(null));
        Assert.Equal(1, checker.CheckNormal(ch.GetPackItem(1)));
        Assert.Equal(0, checker.CheckNormal(ch.GetPackItem(3)));
        Assert.Equal(0, checker.CheckRandom(ch.GetRandomPack(100)));
        // Searching from index 1 skips pack 1 (code 1) and lands on the random pack at index 2.
        Assert.Equal(0, gift.GetValidPackIndex(shop, 0));
        Assert.Equal(2, gift.GetValidPackIndex(shop, 1));

        gift.RecordGift(ch.GetPackItem(3));
        gift.RecordGift(ch.GetPackItem(2));
        // Pack 3 is now recorded and returns 2. Pack 2 was recorded too, but CheckRecord still
        // reports false for it.
        Assert.Equal(2, checker.CheckNormal(ch.GetPackItem(3)));
        Assert.False(checker.CheckRecord(ch.GetPackItem(2)));
        // Both real packs of random pack 100 are now excluded, one by code 1 and one by code 2, so
        // the random pack itself returns 1 and no index is valid.
        Assert.Equal(1, checker.CheckRandom(ch.GetRandomPack(100)));
        Assert.Equal(-1, gift.GetValidPackIndex(shop, 0));
        Assert.Equal(-1, gift.GetValidPackIndex(shop, 1));
        PersisitentAttribute.Instance.SetPersistentAttr(PersistentFlags.PersistentDoubleGolds);
        // With the double-golds flag set, pack 3 reads 1 instead of 2, so the owned check runs
        // before the record check.
        Assert.Equal(1, checker.CheckNormal(ch.GetPackItem(3)));
    }

    // A random pack draws by its weights; the real-pack draw skips owned and bought packs.
    [Fact]
    public void RandomPackDraws()
    {
        PackChannel ch = BootWithPacks();
        PackRandom random = ch.GetRandomPack(100);
        // A fixed seed makes the 1000 draws repeatable. A 30% weight gives about 300 draws of pack
        // 1, well inside 250 to 370.
        EngineHost.Seed(7);
        int[] ids = Enumerable.Range(0, 1000).Select(i => random.GetPackItem().id).ToArray();
        Assert.InRange(ids.Count(id => id == 1), 250, 370);
        Assert.Equal(1000, ids.Count(id => id == 1 || id == 3));
        // Pack 1 is ruled out by the checker, so every draw through GetRealPackFromRandom must
        // land on pack 3.
        Assert.All(Enumerable.Range(0, 50), i => Assert.Equal(3, GiftSystem.Instance.GetRealPackFromRandom(random).id));
    }

    // CheckPackItem refuses expired packs and Prop/Role packs whose role is already bought.
    [Fact]
    public void CheckPackItem()
    {
        PackChannel ch = BootWithPacks();
        // Pack 1 fails on its 2020 due date.
        Assert.False(GiftPackChecker.CheckPackItem(ch.GetPackItem(1)));
        Assert.True(GiftPackChecker.CheckPackItem(ch.GetPackItem(2)));
        Assert.True(GiftPackChecker.CheckPackItem(ch.GetPackItem(3)));
        // Pack 4 has no due date and so has not expired; it is refused because of the role it
        // contains.
        Assert.False(GiftPackChecker.CheckPackItem(ch.GetPackItem(4)));
        // Buying role 2 makes the Role pack 2, which carries that role, invalid from then on.
        RoleManager.Instance.OnAvatarPurchased(RoleData.ID.Create(2));
        Assert.False(GiftPackChecker.CheckPackItem(ch.GetPackItem(2)));
    }

    // PackNode.IsValidNode's codes: 0 show, 1 no packs, 2 no rate, 3 roll lost, 4 hour closed.
    [Fact]
    public void NodeCodes()
    {
        PackChannel ch = BootWithPacks();
        // Seed 3 makes ExitGame's 0.001 rate lose its roll, while EnterShop's rate of 100 still
        // wins.
        EngineHost.Seed(3);
        Assert.Equal(0, ch.GetPackNode(GameNode.EnterShop).IsValidNode());
        Assert.Equal(1, ch.GetPackNode(GameNode.EnterGame).IsValidNode());
        Assert.Equal(2, ch.GetPackNode(GameNode.EndFighting).IsValidNode());
        Assert.Equal(3, ch.GetPackNode(GameNode.ExitGame).IsValidNode());
        Assert.Equal(4, ch.GetPackNode(GameNode.BackToMain).IsValidNode());
    }

    // GiftConfig reads the free and pay gifts of a Hashtable and writes them back.
    [Fact]
    public void GiftListsReadAndWrite()
    {
        Func<int, Hashtable> gift = id => new Hashtable { { "giftID", id }, { "name", "n" + id }, { "picture", "p" + id } };
        var table = new Hashtable { { "freeGift", new ArrayList { gift(1), gift(2) } }, { "payGift", new ArrayList { gift(7) } } };
        // The entries are sorted before joining, so the test does not depend on the order in which
        // ToHashTable writes them.
        Func<object, string> show = list => string.Join(";", ((ArrayList)list).Cast<Hashtable>()
            .Select(h => $"{h["giftID"]},{h["name"]},{h["picture"]}").OrderBy(s => s));
        Hashtable back = new GiftConfig(table).ToHashTable();
        Assert.Equal("1,n1,p1;2,n2,p2", show(back["freeGift"]));
        Assert.Equal("7,n7,p7", show(back["payGift"]));
    }
}
