/*
 * Turns a pack config into a SecurityElement tree. The root holds one element per channel, and
 * each channel always gets packs, Randoms and nodes children, even when they are empty. Each
 * overload writes one level and calls the next for its children, so the tree follows PackConfig to
 * channel to pack or node to items. Enum values are written by name, and flags are written as
 * "1"/"0" or "true"/"false".
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Security;
public class PackToXml
{
    /// <summary>
    /// Returns an empty root when the config, or its channel table, is null or empty.
    /// </summary>
    public static SecurityElement ToXml(PackConfig packConfig)
    {
        SecurityElement root = new SecurityElement(PackTags.Root);
        if (packConfig == null || packConfig.channels == null || packConfig.channels.Count == 0)
            return root;
        foreach (var channel in packConfig.channels.Values)
        {
            root.AddChild(ToXml(channel));
        }
        return root;
    }
    /// <summary>
    /// The channel id goes in the "ID" attribute. Normal packs go under packs, random packs under
    /// Randoms, and nodes under nodes, in the order that collection gives them.
    /// </summary>
    public static SecurityElement ToXml(PackChannel packCha)
    {
        SecurityElement channel = new SecurityElement(PackTags.Channel);
        channel.AddAttribute(PackTags.ChannelID, packCha.channel);
        SecurityElement packs = new SecurityElement(PackTags.packs);
        channel.AddChild(packs);
        if (packCha.pack != null && packCha.pack.Length > 0)
        {
            for (int i = 0; i < packCha.pack.Length; i++)
            {
                packs.AddChild(ToXml(packCha.pack[i]));
            }
        }
        {
            SecurityElement randoms = new SecurityElement(PackTags.RandomItems);
            channel.AddChild(randoms);
            if (packCha.randomPacks != null && packCha.randomPacks.Length > 0)
            {
                for (int i = 0; i < packCha.randomPacks.Length; i++)
                {
                    randoms.AddChild(ToXml(packCha.randomPacks[i]));
                }
            }
        }
        {
            SecurityElement nodes = new SecurityElement(PackTags.Nodes);
            channel.AddChild(nodes);
            if (packCha.nodes != null && packCha.nodes.Count > 0)
            {
                foreach (var node in packCha.nodes.Values)
                {
                    nodes.AddChild(ToXml(node));
                }
            }
        }
        return channel;
    }
    /// <summary>
    /// Uses the "pack" element with only id and name; each weighted entry becomes a RandomItem
    /// child.
    /// </summary>
    public static SecurityElement ToXml(PackRandom randomPack)
    {
        SecurityElement psacks = new SecurityElement(PackTags.PackItem);
        psacks.AddAttribute(PackTags.PackItemID, randomPack.id.ToString());
        psacks.AddAttribute(PackTags.PackItemName, randomPack.name);
        if (randomPack.mRealPacks != null)
        {
            for (int i = 0; i < randomPack.mRealPacks.Count; i++)
            {
                psacks.AddChild(ToXml(randomPack.mRealPacks[i]));
            }
        }
        return psacks;
    }
    /// <summary>
    /// Writes the pack id (i1) as "id" and its weight (i2) as "rate".
    /// </summary>
    public static SecurityElement ToXml(Int_Int randomItem)
    {
        SecurityElement item = new SecurityElement(PackTags.RandomItem);
        item.AddAttribute(PackTags.RandomItemID, randomItem.i1.ToString());
        item.AddAttribute(PackTags.RandomItemRate, randomItem.i2.ToString());
        return item;
    }
    /// <summary>
    /// Writes every attribute in a fixed order; a missing price gives empty priceType and price
    /// attributes.
    /// </summary>
    public static SecurityElement ToXml(PackItem packItem)
    {
        SecurityElement psacks = new SecurityElement(PackTags.PackItem);
        psacks.AddAttribute(PackTags.PackItemID, packItem.id.ToString());
        psacks.AddAttribute(PackTags.PackItemName, packItem.name);
        psacks.AddAttribute(PackTags.PackItemType, packItem.type.ToString());
        // repeat and line are written as "1"/"0", while ignoreDue further down is written as
        // "true"/"false".
        psacks.AddAttribute(PackTags.PackItemRepeat, packItem.repeat ? "1" : "0");
        if (packItem.price == null)
        {
            psacks.AddAttribute(PackTags.PackItemPriceType, string.Empty);
            psacks.AddAttribute(PackTags.PackItemPrice, string.Empty);
        }
        else
        {
            psacks.AddAttribute(PackTags.PackItemPriceType, packItem.price.priceType.ToString());
            psacks.AddAttribute(PackTags.PackItemPrice, packItem.price.val.ToString());
        }
        psacks.AddAttribute(PackTags.PackItemPrimePrice, packItem.primePrice);
        psacks.AddAttribute(PackTags.PackItemLine, packItem.line ? "1" : "0");
        psacks.AddAttribute(PackTags.PackItemSalePrice, packItem.salePrice);
        // The invariant culture keeps the format fixed, for example "2030-01-05 08:00:00".
        psacks.AddAttribute(PackTags.PackItemDueTime, packItem.dueTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
        psacks.AddAttribute(PackTags.PackItemIgnoreDueTime, packItem.ignoreDueTime ? "true" : "false");
        psacks.AddAttribute(PackTags.PackItemBtnLabel, packItem.btnLabel);
        if (packItem.items != null)
        {
            for (int i = 0; i < packItem.items.Length; i++)
            {
                psacks.AddChild(ToXml(packItem.items[i]));
            }
        }
        return psacks;
    }
    /// <summary>
    /// The item count is written from the num field under the "count" attribute.
    /// </summary>
    public static SecurityElement ToXml(BaseItem item)
    {
        SecurityElement baseItem = new SecurityElement(PackTags.PackItemBaseTag);
        baseItem.AddAttribute(PackTags.PackItemBaseType, item.type.ToString());
        baseItem.AddAttribute(PackTags.PackItemBaseID, item.id.ToString());
        baseItem.AddAttribute(PackTags.PackItemBaseCount, item.num.ToString());
        return baseItem;
    }

    /// <summary>
    /// The name attribute is the GameNode enum name, followed by the node's rate and its popupTime
    /// string.
    /// </summary>
    public static SecurityElement ToXml(PackNode packNode)
    {
        SecurityElement node = new SecurityElement(PackTags.NodeItem);
        node.AddAttribute(PackTags.NodeItemName, packNode.node.ToString());
        node.AddAttribute(PackTags.NodeItemRate, packNode.rate.ToString());
        node.AddAttribute(PackTags.NodeItemTimes, packNode.popupTimes);
        if (packNode != null && packNode.packList != null)
        {
            for (int j = 0; j < packNode.packList.Count; j++)
            {
                // One "packid" child per entry, giving its id, Normal or Random type, and rate.
                SecurityElement pack = new SecurityElement(PackTags.NodeItemPackTag);
                pack.AddAttribute(PackTags.NodeItemPackID, packNode.packList[j].packId.ToString());
                pack.AddAttribute(PackTags.PackType, packNode.packList[j].type.ToString());
                pack.AddAttribute(PackTags.NodeItemPackRate, packNode.packList[j].rate.ToString());
                node.AddChild(pack);
            }
        }
        return node;
    }
}
