/*
 * Parses one shop item per table row and groups the items by shop type. reset fills the serialized
 * list, and initDict rebuilds the groups from it, keeping table order within each type.
 * GetShopItems reads only those groups, so initDict must run before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cfg_shop table: each shop's rows in table order.
/// </summary>
public class ConfigShop : AbstractConfig
{
    private Dictionary<ShopType, List<ShopItem>> __dict;

    [SerializeField]
    List<ShopItem> listShopItem;

    public override void reset(List<List<string>> data)
    {
        listShopItem = new List<ShopItem>();
        foreach (List<string> list in data)
        {
            listShopItem.Add(ShopItem.Parse(list));
        }
    }

    protected override void initDict()
    {
        __dict = new Dictionary<ShopType, List<ShopItem>>();
        if (listShopItem == null)
        {
            return;
        }
        foreach (ShopItem item in listShopItem)
        {
            // The first row of a type creates its list, and later rows of that type append to it.
            if (!__dict.ContainsKey(item.shopType))
            {
                __dict[item.shopType] = new List<ShopItem>();
            }
            __dict[item.shopType].Add(item);
        }
    }

    protected override void generalList()
    {
    }

    /// <summary>
    /// A shop with no rows gives an empty list.
    /// </summary>
    public List<ShopItem> GetShopItems(ShopType type)
    {
        List<ShopItem> ret;
        // A found list is the stored one, so changes to it change that shop's items; an unknown
        // type gets a new empty list.
        if (!__dict.TryGetValue(type, out ret))
        {
            ret = new List<ShopItem>();
        }
        return ret;
    }
}
