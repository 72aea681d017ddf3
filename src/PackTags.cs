/*
 * Names the XML elements and attributes used to write a pack config. Tags are grouped by what they
 * describe: the channel, its packs and their items, its nodes with their pack references, and
 * random packs with their weighted entries. Several attributes share a text, such as "ID", "type"
 * and "rate", because each sits on a different element. The fields are static but not readonly.
 */
using System.Xml.Serialization;
public static class PackTags
{
    //----------------------------root-------------------
    public static string Root = "root";
    //----------------------------channel------------------
    public static string Channel = "channel";
    /// <summary>
    /// "Default" names the channel that PackConfig.DefaultChannel looks up.
    /// </summary>
    public static string ChannelID = "ID";
    public static string ChannelDefault = "Default";

    //----------------------------pack------------------
    public static string packs = "packs";
    public static string PackItem = "pack";
    /// <summary>
    /// Also used as the id attribute of random packs, which are written with the same "pack"
    /// element.
    /// </summary>
    public static string PackItemID = "ID";
    public static string PackItemName = "name";
    public static string PackItemType = "type";
    public static string PackItemRepeat = "repeat";
    public static string PackItemPriceType = "priceType";
    public static string PackItemPrice = "price";
    public static string PackItemPrimePrice = "primePrice";
    public static string PackItemLine = "line";
    public static string PackItemSalePrice = "salePrice";
    public static string PackItemDueTime = "dueDate";
    public static string PackItemIgnoreDueTime = "ignoreDue";
    public static string PackItemBtnLabel = "btnLabel";
    public static string PackItemBaseTag = "item";
    /// <summary>
    /// Attribute names on the "item" children of a pack.
    /// </summary>
    public static string PackItemBaseType = "type";
    public static string PackItemBaseID = "ID";
    public static string PackItemBaseCount = "count";

    //--------------------------node-----------------
    public static string Nodes = "nodes";
    public static string NodeItem = "node";
    public static string NodeItemName = "name";
    public static string NodeItemRate = "rate";
    public static string NodeItemTimes = "popupTime";
    /// <summary>
    /// Attributes on each "packid" child of a node: pack id, its rate, and the PackType tag below
    /// for Normal or Random.
    /// </summary>
    public static string NodeItemPackID = "id";
    public static string NodeItemPackRate = "rate";
    public static string NodeItemPackTag = "packid";
    public static string PackType = "type";
    /// <summary>
    /// Container element for random packs and the element for each weighted entry.
    /// </summary>
    public static string RandomItems = "Randoms";
    public static string RandomItem = "RandomItem";
    public static string RandomItemID = "id";
    public static string RandomItemRate = "rate";
}
