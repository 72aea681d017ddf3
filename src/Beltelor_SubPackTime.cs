/*
 * Shows a timed pack with its sale price, item slots and a countdown to mPack.dueTime. It closes
 * itself when enabled after dueTime or when its pet or role contents are already owned.
 * InitBaseInfo fills the slots and may turn on an explanation graphic, and Update redraws the
 * countdown every frame. As in the other packs, aloneShow picks the purchase path: OnShow sets it
 * for the ExpendMgr path with the caller's list, otherwise GiftSystem.BuyPack is used. OnDisable
 * clears it, so a panel reused without OnShow goes back to the GiftSystem path.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Beltelor_SubPackTime : BelteLor_SubPack
{
    [SerializeField]
    private BelteLor_PackItem[] items;

    [SerializeField]
    private UILabel explainLabel;
    [SerializeField]
    private UISprite explainSprite;

    private List<BaseItem> itemArray;

    private bool aloneShow;

    protected override void InitBaseInfo()
    {
        base.InitBaseInfo();
        scaleInfo.text = mPack.salePrice;
        InitItemInfo();
    }

    void OnEnable()
    {
        // A panel enabled before mPack is set skips the expiry check. Otherwise, a dueTime already
        // in the past closes the panel at once.
        if (mPack == null)
        {
            return;
        }
        if ((mPack.dueTime - DateTime.Now).TotalSeconds < 0)
        {
            gameObject.SetActive(false);
            CommonFunctions.CallAction(mOnClose);
        }
    }

    void OnDisable()
    {
        aloneShow = false;
    }

    void Update()
    {
        if (mPack == null)
        {
            return;
        }
        // When ignoreDueTime is false, the countdown label is hidden and nothing else runs this
        // frame.
        if (!mPack.ignoreDueTime)
        {
            Timelabel.gameObject.SetActive(false);
            return;
        }
        TimeSpan time = mPack.dueTime - System.DateTime.Now;
        // Any whole day left shows the day format. Under a day, hours, minutes and seconds are
        // padded to two digits, so 3 h 7 min 5 s gives 03, 07 and 05.
        if (time.Days > 0)
        {
            Timelabel.text = string.Format(Localization.Get("Time_Format_Day"), time.Days);
        }
        else
        {
            Timelabel.text = string.Format(Localization.Get("Time_Format"),
            time.Hours.ToString().PadLeft(2, '0'), time.Minutes.ToString().PadLeft(2, '0'), time.Seconds.ToString().PadLeft(2, '0'));
        }
    }

    private void InitItemInfo()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        bool hasPropItem = false;
        // Slots past the pack's item count stay hidden, and only slot 0 gets the true flag.
        for (int i = 0; i < mPack.items.Length && i < items.Length; i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].OnShow(mPack.items[i], i == 0);
            // A pack holding item id 2002 turns on the explanation label and sprite; a pack
            // without it hides the label.
            if (mPack.items[i].id == 2002)
            {
                hasPropItem = true;
            }
        }
        // Only the label's visibility is toggled here. The sprite is renamed and resized to its
        // native pixels only when the item is present.
        if (hasPropItem)
        {
            explainLabel.gameObject.SetActive(true);
            explainSprite.spriteName = "PropPackExplain";
            explainSprite.MakePixelPerfect();
        }
        else explainLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Combines the pet and role rules: the pack is hidden if any Pet item is owned or any RoleData
    /// item maps to a non-zero avatar uid.
    /// </summary>
    protected override bool CheckPack()
    {
        bool isShow = true;
        for (int i = 0; i < mPack.items.Length; i++)
        {
            if (mPack.items[i].type == ItemType.Pet)
            {
                if (PetManager.Instance.isOwnPet(mPack.items[i].id, 1))
                {
                    isShow = false;
                    break;
                }
            }
            else if (mPack.items[i].type == ItemType.RoleData && RoleManager.Instance.GetAvatarUidByIndex(mPack.items[i].id) != 0)
            {
                isShow = false;
                break;
            }
        }
        return isShow;
    }

    public void OnShow(List<BaseItem> showItems, PackItem packItem = null)
    {
        var owner = this.GetComponent<UINewDlg>();
        mOnClose = owner.mParam.GetDel();
        // Unlike the other packs, showItems is stored without a null check. packItem must be
        // non-null because InitBaseInfo reads it.
        itemArray = showItems;
        aloneShow = true;
        mPack = packItem;
        InitBaseInfo();
        InitCustomInfo();

        if (ac)
        {
            SoundMgr.Instance.playEffect(ac);
            StartCoroutine(DelayExecute(ac.length, () =>
            {
                if (ac1)
                {
                    SoundMgr.Instance.playEffect(ac1);
                }
            }));
        }
        else if (ac1)
        {
            SoundMgr.Instance.playEffect(ac1);
        }
    }

    public override void handleOnBuy()
    {
        if (!aloneShow)
        {
            try
            {
                GiftSystem.Instance.BuyPack(mPack, (success, list) =>
                {
                    if (success)
                    {
                        gameObject.SetActive(false);
                        UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, System.Action>(list, () =>
                        {
                            CommonFunctions.CallAction(mOnClose);
                        })));
                    }
                    else
                    {
                        gameObject.SetActive(false);
                        CommonFunctions.CallAction(mOnClose);
                    }
                });
            }
            catch (System.Exception ex)
            {
                // A throwing BuyPack destroys the panel outright, and no close callback runs on
                // this path.
                Debugger.LogError(ex.Message);
                Destroy(this.gameObject);
            }
        }
        else
        {
            ExpendMgr.instance.Buy(string.Empty, mPack.price, (result) =>
            {
                if (result)
                {
                    List<BaseItem> givenAwardItems = CommonFunctions.DispatchAward(itemArray);
                    gameObject.SetActive(false);
                    UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, System.Action>(givenAwardItems, () =>
                    {
                        CommonFunctions.CallAction(mOnClose);
                    })));
                }
                else
                {
                    gameObject.SetActive(false);
                    CommonFunctions.CallAction(mOnClose);
                }
            }, false, false);
        }
    }
}
