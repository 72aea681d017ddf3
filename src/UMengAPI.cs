using UnityEngine;

/// <summary>
/// The game's analytics events, sent to Umeng.
/// </summary>
public static class UMengAPI
{
    public static void Revive_LessJewel_Show()
    {
        Event("Revive_LessJewel_Show", string.Empty);
    }

    public static void Revive_LessJewel_Ok()
    {
        Event("Revive_LessJewel_Ok", string.Empty);
    }

    public static void Revive_LessJewel_OK_Success(int price, int num)
    {
        Event("Revive_LessJewel_OK_Success", price + "_" + num);
    }

    public static void Pack_success(string name)
    {
        Event("Pack_success", name);
    }

    /// <summary>
    /// A paid order: its RMB and jewels, and what it was for.
    /// </summary>
    public static void Pay_success(string item, int payCode)
    {
        ConfigIAP.Item iap = IAPMgr.instance.getItem(payCode);
        Umeng.GA.Pay(iap.price, PayUtil.Instance.GetSource(), iap.jewels);
        Event("Pay_success", item);
    }

    static void Event(string eventId, string label)
    {
        Umeng.GA.Event(eventId, label);
    }
}
