using System;
using System.Collections.Generic;

/// <summary>
/// The shop: its lists, its rows and buying a row.
/// </summary>
public class ShopPurchaseMgr
{
    private static ShopPurchaseMgr sInstance;
    public static ShopPurchaseMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ShopPurchaseMgr();
            }
            return sInstance;
        }
    }

    public List<ShopItem> getShopItms(ShopType type)
    {
        return Global.Instance.setupMgr.configList.configShop.GetShopItems(type);
    }

    /// <summary>
    /// The row, which loses its price once a role or the lasting double gold it sells is owned
    /// (the shown row holds the same data, so it shows as bought).
    /// </summary>
    public PurchaseData getPurchData(int purchaseIndex)
    {
        PurchaseData data = Global.Instance.setupMgr.configList.configPurchase.GetPurchase(purchaseIndex);
        if (data != null && data.price != null && HasOwn(data.item))
        {
            data.price = null;
        }
        return data;
    }

    /// <summary>
    /// Pays the row's price and gives its item: cb(true, items given), or cb(false, null).
    /// </summary>
    public void BuyProp(int purchaseIndex, Action<bool, List<BaseItem>> cb, bool showTip)
    {
        PurchaseData data = getPurchData(purchaseIndex);
        if (data == null || data.price == null)
        {
            CommonFunctions.CallAction(cb, false, null);
            return;
        }
        ExpendMgr.instance.Buy(string.Empty, data.price, (bool success) =>
        {
            List<BaseItem> items = success ? CommonFunctions.DispatchAward(data.item) : null;
            getPurchData(purchaseIndex);
            CommonFunctions.CallAction(cb, success, items);
        }, showTip, false);
    }

    static bool HasOwn(BaseItem item)
    {
        if (ItemTypeTools.isRoleData(item.type))
        {
            return RoleManager.Instance.GetAvatarUidByIndex(item.id) != 0;
        }
        if (ItemTypeTools.isProp(item.type) && PropManager.Instance.GetPropInfo(item.id).PropType == Prop.Type.DoubleGold_Forever)
        {
            return PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds);
        }
        return false;
    }
}
