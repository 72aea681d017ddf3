/*
 * Shows a purchase prompt for the current avatar role and reports the outcome. OnShow fills the
 * icon, price text and button caption, then plays the tween forward. HandOnClose, or the purchase
 * callback from HandOnBuy, plays the tween back and records buyResult. TweenerFinish runs at the
 * end of each tween play; after the closing play it passes buyResult to the caller and deactivates
 * the dialog.
 */
using UnityEngine;
using System;

public class BuyTip : MonoBehaviour {

    private Action<bool> onClose;

    private bool isShow = false;

    private bool buyResult = false;

    [SerializeField]
    private UITweener tweenerIn;

    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UILabel btnLabel;

    public void OnShow(Action<bool> close)
    {
        RoleData roleData = CurPlayerData.Instance.avatarData;
        BasePrice price = roleData.roleInfo.unlockCondition.ToPrice();
        // Role indexes 1 and 2 replace the unlock price with money prices of 7 and 11. HandOnBuy
        // repeats these overrides, so both places must change together to keep the shown price and
        // the charged price equal.
        if (roleData.id.iRoleIndex == 1)
            price = BasePrice.Create(PriceType.Money, 7);
        else if (roleData.id.iRoleIndex == 2)
            price = BasePrice.Create(PriceType.Money, 11);
        icon.spriteName = roleData.picName + "_1";
        string unit = (price.priceType == PriceType.Gold) ? Localization.Get("Result_Lab_Gold") : ((price.priceType == PriceType.Jewel) ? Localization.Get("Result_Lab_Jewel") : Localization.Get("YUAN"));
        // A money price shows the IAP item keyed by price.val; gold and jewel show price.val itself.
        string cash = (price.priceType == PriceType.Money) ? IAPMgr.instance.getItem(price.val).price.ToString() : price.val.ToString();
        label.text = string.Format(Localization.Get("Buy_Tip"), roleData.roleName, cash, unit);

        int fontType = AndroidUtil.Instance.GetBtnFont();
        // The button caption depends on font type: 1 shows Btn_Buy, 2 shows Btn_Get, and any other
        // value shows Btn_Affirm.
        btnLabel.text = (fontType == 1) ? Localization.Get("Btn_Buy") : ((fontType == 2) ? Localization.Get("Btn_Get") : Localization.Get("Btn_Affirm"));

        tweenerIn.PlayForward();

        onClose = close;
    }

    public void HandOnClose()
    {
        tweenerIn.PlayReverse();

        buyResult = false;
    }

    public void HandOnBuy()
    {
        RoleData roleData = CurPlayerData.Instance.avatarData;
        BasePrice price = roleData.roleInfo.unlockCondition.ToPrice();
        if (roleData.id.iRoleIndex == 1)
            price = BasePrice.Create(PriceType.Money, 7);
        else if (roleData.id.iRoleIndex == 2)
            price = BasePrice.Create(PriceType.Money, 11);
        if (price != null)
        {
            // On success, the role is registered as purchased and selected as current. Its avatar
            // is placed at the home role junction and then shown.
            ExpendMgr.instance.Buy(UmengItem.Unlock, price, (bool b) =>
                {
                    if (b)
                    {
                        uint uid = RoleManager.Instance.OnAvatarPurchased(RoleData.ID.Create(roleData.id.iRoleIndex));
                        CurPlayerData.Instance.selectedUid = uid;
                        CurPlayerData.Instance.curRoleUid = CurPlayerData.Instance.selectedUid;

                        Avatar curAvatar = CurPlayerData.Instance.avatar;
                        Transform junct = HomeMgr.Instance.curGo.roleJunct;

                        curAvatar.transform.position = junct.position;
                        curAvatar.transform.localEulerAngles = junct.localEulerAngles;

                        CurPlayerData.Instance.ShowAvatar();

                        tweenerIn.PlayReverse();

                        buyResult = true;
                    }
                    else
                    {
                        tweenerIn.PlayReverse();

                        buyResult = false;
                    }
                }, false, false);
        }
    }

    public void TweenerFinish()
    {
        // isShow starts false, becomes true after the opening tween, and turns false again after
        // the closing one, which is when onClose fires. A closed dialog is therefore back at false
        // for the next OnShow.
        isShow = !isShow;
        if (!isShow && onClose != null)
        {
            onClose(buyResult);
            gameObject.SetActive(false);
        }
    }
}
