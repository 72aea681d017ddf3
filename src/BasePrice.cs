/// <summary>
/// A price: val gold, val jewels, or for Money the IAP pay code val.
/// </summary>
[System.Serializable]
public class BasePrice
{
    public PriceType priceType;
    public int val;

    public static BasePrice Create(PriceType type, int val)
    {
        BasePrice ret = new BasePrice();
        ret.priceType = type;
        ret.val = val;
        return ret;
    }
}
