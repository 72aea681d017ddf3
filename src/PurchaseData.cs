using System;
using System.Collections.Generic;

public enum PurchaseShowType
{
    Normal,
    Simple
}

/// <summary>
/// One row of cfg_purchase: what a shop row shows, gives and costs. A null price shows as bought.
/// </summary>
[Serializable]
public class PurchaseData
{
    public int purchaseIndex;
    public string Icon;
    public string Name;
    public string Desc;
    public string onsale;
    public BaseItem item;
    public BasePrice price;
    public PurchaseShowType ShowType;

    /// <summary>
    /// Columns: index, icon, name, desc, onsale, item type, item id, item num, price type, price
    /// val, show type. Price type None gives a null price.
    /// </summary>
    public static PurchaseData Parse(List<string> list)
    {
        PurchaseData ret = new PurchaseData();
        ret.purchaseIndex = int.Parse(list[0]);
        ret.Icon = list[1];
        ret.Name = list[2];
        ret.Desc = list[3];
        ret.onsale = list[4];
        ret.item = BaseItem.Create((ItemType)Enum.Parse(typeof(ItemType), list[5]), int.Parse(list[6]), int.Parse(list[7]));
        PriceType type = (PriceType)Enum.Parse(typeof(PriceType), list[8]);
        ret.price = type == PriceType.None ? null : BasePrice.Create(type, int.Parse(list[9]));
        ret.ShowType = (PurchaseShowType)Enum.Parse(typeof(PurchaseShowType), list[10]);
        return ret;
    }
}
