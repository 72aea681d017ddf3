using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cfg_iap table: what each pay code costs in RMB and the jewels it gives.
/// </summary>
public class ConfigIAP : AbstractConfig
{
    [System.Serializable]
    public class Item
    {
        public int payCode;
        public float price;
        public int jewels;

        /// <summary>
        /// Columns: pay code, price (RMB), jewels given (a fourth, the name, is not read).
        /// </summary>
        public static Item Parse(List<string> list)
        {
            Item ret = new Item();
            ret.payCode = int.Parse(list[0]);
            ret.price = float.Parse(list[1], System.Globalization.CultureInfo.InvariantCulture);
            ret.jewels = int.Parse(list[2]);
            return ret;
        }
    }

    private Dictionary<int, Item> __dict;

    [SerializeField]
    List<Item> listItem;

    public override void reset(List<List<string>> data)
    {
        listItem = new List<Item>();
        foreach (List<string> list in data)
        {
            listItem.Add(Item.Parse(list));
        }
    }

    protected override void initDict()
    {
        __dict = new Dictionary<int, Item>();
        if (listItem == null)
        {
            return;
        }
        foreach (Item item in listItem)
        {
            __dict[item.payCode] = item;
        }
    }

    protected override void generalList()
    {
    }

    /// <summary>
    /// Null for an unknown pay code.
    /// </summary>
    public Item GetItem(int payCode)
    {
        Item ret = null;
        __dict.TryGetValue(payCode, out ret);
        return ret;
    }
}
