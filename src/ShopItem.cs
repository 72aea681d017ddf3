public enum ShopType
{
    Shop_Before,
    Shop_Store
}

/// <summary>
/// One row of a shop list: the purchase it sells.
/// </summary>
[System.Serializable]
public class ShopItem
{
    public ShopType shopType;
    public int purchaseId;

    /// <summary>
    /// Columns: shop type, purchase index.
    /// </summary>
    public static ShopItem Parse(System.Collections.Generic.List<string> list)
    {
        ShopItem ret = new ShopItem();
        ret.shopType = (ShopType)System.Enum.Parse(typeof(ShopType), list[0]);
        ret.purchaseId = int.Parse(list[1]);
        return ret;
    }
}
