using System;

/// <summary>
/// Spends a price: gold and jewels from the player's balances, money through billing.
/// </summary>
public class ExpendMgr
{
    private static ExpendMgr sInstance;
    public static ExpendMgr instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ExpendMgr();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// cb(true) once the price is paid, cb(false) if it cannot be. A null price is free. Money
    /// shows the pay-wait screen and pauses; PayUtil.OnOrderFinish hides and resumes. The two
    /// flags are in the callers' signature only: every caller passes them as false except the
    /// shop's showTip, and nothing here depends on them.
    /// </summary>
    public void Buy(string umengItem, BasePrice price, Action<bool> cb, bool showTip, bool quickPay)
    {
        if (price == null || price.priceType == PriceType.None)
        {
            cb(true);
            return;
        }
        switch (price.priceType)
        {
            case PriceType.Gold:
                bool enough = PropManager.Instance.GetPropNum(PropManager.GOLD) >= price.val;
                if (enough)
                {
                    PropManager.Instance.AddProp(PropManager.GOLD, -price.val);
                }
                cb(enough);
                break;
            case PriceType.Jewel:
                cb(JewelMgr.Instance.SpendJewel(price.val));
                break;
            case PriceType.Money:
                LoadingUIMgr.showLoading3();
                Global.Instance.Pause();
                PayUtil.Instance.Order(price.val, (bool paid) =>
                {
                    if (paid)
                    {
                        UMengAPI.Pay_success(umengItem, price.val);
                    }
                    cb(paid);
                });
                break;
        }
    }

    /// <summary>
    /// Buys the revive pay offer that covers num jewels and adds its jewels.
    /// </summary>
    public void BuyJewelByNum(int num, Action<bool> cb)
    {
        PurchaseData offer = GetMatchedIap(AndroidUtil.Instance.getRevivePayList(), num);
        if (offer == null)
        {
            cb(false);
            return;
        }
        Buy(string.Empty, offer.price, (bool success) =>
        {
            if (success)
            {
                CommonFunctions.DispatchAward(offer.item);
            }
            cb(success);
        }, false, false);
    }

    /// <summary>
    /// Among the listed pay codes that give jewels, the smallest offer giving at least needNum,
    /// else the largest; null when none gives jewels.
    /// </summary>
    public PurchaseData GetMatchedIap(int[] payCodes, int needNum)
    {
        ConfigIAP.Item best = null;
        foreach (int code in payCodes)
        {
            ConfigIAP.Item iap = IAPMgr.instance.getItem(code);
            if (iap == null || iap.jewels <= 0)
            {
                continue;
            }
            bool bestEnough = best != null && best.jewels >= needNum;
            if (best == null
                || (iap.jewels >= needNum && (!bestEnough || iap.jewels < best.jewels))
                || (!bestEnough && iap.jewels > best.jewels))
            {
                best = iap;
            }
        }
        if (best == null)
        {
            return null;
        }
        PurchaseData ret = new PurchaseData();
        ret.item = BaseItem.Create(ItemType.Prop, PropManager.JEWEL, best.jewels);
        ret.price = BasePrice.Create(PriceType.Money, best.payCode);
        return ret;
    }
}
