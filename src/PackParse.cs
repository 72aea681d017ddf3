/*
 * Turns the decoded pack XML into a PackConfig. Each root child tagged as a channel becomes a
 * PackChannel keyed by its channel id. A channel holds its fixed packs, its random packs and a map
 * from game node to PackNode. Missing or empty sections yield null rather than empty collections.
 * Channel, pack, random pack and item elements with a wrong tag are logged and returned as null,
 * while node elements throw. Apart from price, due time and the ignore flag, numeric and enum
 * attributes use Parse, so a missing or malformed value throws and aborts the whole parse.
 */
using System;
using System.Collections.Generic;

using System.Security;
using Mono.Xml;

public class PackParse
{

    public static PackConfig Parse(SecurityElement xml)
    {

        // Root children that are not channel elements are skipped.
        if (xml == null)
            return null;
        var packConfig = new PackConfig();
        packConfig.channels = new Dictionary<string, PackChannel>();
        foreach(SecurityElement node in xml.Children)
        {
            var packChannel = ParseChannel(node);
            if (packChannel != null)
                packConfig.channels.Add(packChannel.channel, packChannel);
        }
        return packConfig;
    }

    private static PackChannel ParseChannel(SecurityElement channelXml)
    {
        if(channelXml == null)
        {
            Debugger.LogError("[giftSystem] param is null : " + channelXml);
            return null;
        }
        if (channelXml.Tag != PackTags.Channel)
        {
            Debugger.LogError("[giftSystem] error tag : " + channelXml.Tag);
            return null;
        }
        var channel = new PackChannel();

        channel.channel = channelXml.Attribute(PackTags.ChannelID);

        channel.pack = ParsePackItems(channelXml.SearchForChildByTag(PackTags.packs));

        // The channel is passed as parent so random packs and nodes can look up packs within it
        // later.
        channel.randomPacks = ParsePackRandoms(channelXml.SearchForChildByTag(PackTags.RandomItems), channel);

        channel.nodes = ParsePackNodes(channelXml.SearchForChildByTag(PackTags.Nodes), channel);

        return channel;

    }

    private static PackItem[] ParsePackItems(SecurityElement packsXml)
    {
        if (packsXml == null) return null;

        // An empty section gives null, not an empty array, so callers must check for null.
        if (packsXml.Children == null || packsXml.Children.Count == 0) return null;

        var items = new PackItem[packsXml.Children.Count];
        int index = 0;
        foreach (SecurityElement packXml in packsXml.Children)
        {
            
            // A rejected child leaves a null slot in the array; the index still advances.
            items[index++] = ParsePackItem(packXml);
        }
        return items;
        
    }

    private static PackRandom[] ParsePackRandoms(SecurityElement packsXml, PackChannel parent)
    {
        if (packsXml == null) return null;

        if (packsXml.Children == null || packsXml.Children.Count == 0) return null;

        var items = new PackRandom[packsXml.Children.Count];
        int index = 0;
        foreach (SecurityElement packXml in packsXml.Children)
        {
            
            items[index++] = ParsePackRandom(packXml, parent);
        }
        return items;
        
    }
    
    private static PackRandom ParsePackRandom(SecurityElement packXml, PackChannel parent)
    {
        if (packXml == null)
        {
            Debugger.LogError("error Pack Xml format ");
            return null;
        }
        if (packXml.Tag != PackTags.PackItem)
        {
            Debugger.LogError("error xml tag for pack : " + packXml.Tag);
            return null;
        }

        var item = new PackRandom(parent);

        item.id = Int32.Parse(packXml.Attribute(PackTags.PackItemID));

        item.name = packXml.Attribute(PackTags.PackItemName);
        // Assigns the new list to the item and keeps a local alias for filling it.
        var randomPacks = (item.mRealPacks = new List<Int_Int>());
       foreach(SecurityElement pack in packXml.Children)
       {
            var realPack = ParseRandomItem(pack);
            // ParseRandomItem never returns null, so this check keeps every child; a bad attribute
            // throws instead.
            if(realPack != null)
                randomPacks.Add(realPack);
       }

        return item;
    }

    private static Int_Int ParseRandomItem(SecurityElement packXml)
    {
        // Each child gives an (id, rate) pair; the rate is read as an integer.
        var id= Int32.Parse(packXml.Attribute(PackTags.RandomItemID));
        var rate = Int32.Parse(packXml.Attribute(PackTags.RandomItemRate));
        return new Int_Int(id, rate);
    }

	private static PackItem ParsePackItem(SecurityElement packXml)
    {
        if(packXml == null)
        {
            Debugger.LogError("error Pack Xml format ");
            return null;
        }
        if(packXml.Tag != PackTags.PackItem)
        {
            Debugger.LogError("error xml tag for pack : " + packXml.Tag);
            return null;
        }

        var item = new PackItem();

        item.id = Int32.Parse(packXml.Attribute(PackTags.PackItemID));

        item.name = packXml.Attribute(PackTags.PackItemName);

        item.type = (PackType)Enum.Parse(typeof(PackType), packXml.Attribute(PackTags.PackItemType));

        // Only the exact string "1" means repeatable; any other value or a missing attribute means
        // the pack is bought once.
        item.repeat = (packXml.Attribute(PackTags.PackItemRepeat) == "1" ? true : false);

        string priceTypeStr = packXml.Attribute(PackTags.PackItemPriceType);
        // With no price type the price stays null, and the price attribute is not read.
        if(String.IsNullOrEmpty(priceTypeStr))
            item.price = null;
        else
        {
            var type = (PriceType)Enum.Parse(typeof(PriceType), priceTypeStr);
            int price = 0;
            // A missing or non-numeric price leaves 0 and does not throw.
            Int32.TryParse(packXml.Attribute(PackTags.PackItemPrice), out price);
            item.price = BasePrice.Create(type, price);
        }

        item.primePrice = packXml.Attribute(PackTags.PackItemPrimePrice);

        item.line = (packXml.Attribute(PackTags.PackItemLine) == "1" ? true : false);

        item.salePrice = packXml.Attribute(PackTags.PackItemSalePrice);

        var dueTimeStr = packXml.Attribute(PackTags.PackItemDueTime);
        if (string.IsNullOrEmpty(dueTimeStr))
        {
            // No due time means twenty years from parse time, which in practice never expires.
            item.dueTime = DateTime.Now.AddYears(20);
        }
        else
        {
            // The value is split into year, month, day, hour, minute and second in that order,
            // with space, slash, colon or dash as separators. Too few parts or invalid numbers
            // fall into the catch.
            var arr = dueTimeStr.Split(new char[] { ' ', '/', ':', '-' });
            try { item.dueTime = new DateTime(Int32.Parse(arr[0]), Int32.Parse(arr[1]), Int32.Parse(arr[2]), Int32.Parse(arr[3]), Int32.Parse(arr[4]), Int32.Parse(arr[5])); }
            catch (Exception e) { Debugger.Log(e.Message); item.dueTime = default(DateTime); }
        }

        string tmpIgn = packXml.Attribute(PackTags.PackItemIgnoreDueTime);
        if (string.IsNullOrEmpty(tmpIgn))
        {
            item.ignoreDueTime = false;
        }
        else
        {
            // Boolean.Parse accepts only true or false in any letter case; any other text throws.
            item.ignoreDueTime = Boolean.Parse(tmpIgn);
        }

        // 容错
        item.items = new BaseItem[packXml.Children == null ? 0 : packXml.Children.Count];

        string label = packXml.Attribute(PackTags.PackItemBtnLabel);

        if (string.IsNullOrEmpty(label))
            item.btnLabel = Localization.Get("Btn_Buy");
        else
            item.btnLabel = label;

        int index = 0;
        // The empty ArrayList stands in for null Children so the loop simply runs zero times.
        foreach (SecurityElement itemXml in packXml.Children ?? new System.Collections.ArrayList())
        {
            var baseItem = ParseBaseItem(itemXml);
            if(baseItem != null)
                item.items[index++] = baseItem;
        }

        return item;
    }

    private static BaseItem ParseBaseItem(SecurityElement itemXml)
    {
        if(itemXml == null)
        {
            Debugger.LogError("error item xml foramt");
            return null;
        }
        if(itemXml.Tag != PackTags.PackItemBaseTag)
        {
            Debugger.LogError("error xml tag for baseitem : " + itemXml.Tag);
            return null;
        }

        ItemType type = (ItemType)Enum.Parse(typeof(ItemType), itemXml.Attribute(PackTags.PackItemBaseType));
        var id = Int32.Parse(itemXml.Attribute(PackTags.PackItemBaseID));
        var count = Int32.Parse(itemXml.Attribute(PackTags.PackItemBaseCount));

        return BaseItem.Create(type, id, count);
    }

    private static Dictionary<GameNode, PackNode> ParsePackNodes(SecurityElement NodesXml, PackChannel parent)
    {
        if(NodesXml == null)
        {
            return null;
        }
        if(NodesXml.Children == null || NodesXml.Children.Count == 0)
        {
            return null;
        }

        var nodesMap = new Dictionary<GameNode, PackNode>();
        foreach (SecurityElement nodeXml in NodesXml.Children)
        {
            var packNode = ParsePackNode(nodeXml, parent);
            // Dictionary.Add throws when two nodes share a game node name.
            nodesMap.Add(packNode.node, packNode);
        }

        return nodesMap;
    }

    private static PackNode ParsePackNode(SecurityElement nodeXml, PackChannel parent)
    {
        // Unlike the other element parsers, a bad node element throws rather than logging and
        // returning null.
        if (nodeXml == null) throw new ArgumentNullException("节点为null");
        if (nodeXml.Tag != PackTags.NodeItem) throw new ArgumentException("参数Tag错误：" + nodeXml.Tag);

        var node = new PackNode(parent);


        node.node = (GameNode)Enum.Parse(typeof(GameNode), nodeXml.Attribute(PackTags.NodeItemName));

        node.rate = float.Parse(nodeXml.Attribute(PackTags.NodeItemRate));

        node.popupTimes = nodeXml.Attribute(PackTags.NodeItemTimes);

        // A node without children keeps packList unset.
        if(nodeXml.Children != null && nodeXml.Children.Count > 0)
        {
            node.packList = new List<PackNode.Elem>();

            for(int i = 0; i < nodeXml.Children.Count; i ++)
            {
                var child = nodeXml.Children[i] as SecurityElement;
                // Each child gives a pack type, a pack id and an integer rate; IsValidNode later
                // compares the rate against a 1 to 99 roll.
                var elemType = (PackNode.Type)Enum.Parse(typeof(PackNode.Type), child.Attribute(PackTags.PackType));
                var packID = Int32.Parse(child.Attribute(PackTags.NodeItemPackID));
                var packRate = Int32.Parse(child.Attribute(PackTags.NodeItemPackRate));
                node.packList.Add(new PackNode.Elem(elemType, packID, packRate, node));
            }
        }

        return node;
    }
}
