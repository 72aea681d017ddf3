/*
 * Shows a free gift pack and hands its items out without payment. OnShow fills the item slots from
 * a caller's list, and InitBaseInfo fills them from mPack. handleOnBuy dispatches mPack's items
 * when it has them, otherwise the stored list. It then replaces this panel with the award list
 * dialog, whose close action runs mOnClose. Accepting and closing both record the gift through
 * GiftSystem.
 */
using UnityEngine;
using System.Collections.Generic;

public class Beltelor_SubPackFree : BelteLor_SubPack
{
    [SerializeField]
    private BelteLor_PackItem[] items;

    private List<BaseItem> itemArray;

    private void InitBtnInfo()
    {
        btnLabel.text = Localization.Get("Btn_Affirm");
    }

    protected override void InitBaseInfo()
    {
        base.InitBaseInfo();
        InitBtnInfo();
        InitItemInfo();
    }

    public override void handleOnBuy()
    {
        // Stays null when neither source exists, and the award dialog is then opened with a null
        // list.
        List<BaseItem> givenAwardItems = null;
        if (mPack != null && mPack.items != null)
        {
            givenAwardItems = CommonFunctions.DispatchAward(mPack.items);
        }
        else if (itemArray != null)
        {
            givenAwardItems = CommonFunctions.DispatchAward(itemArray);
        }
        gameObject.SetActive(false);
        UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, System.Action>(givenAwardItems, () =>
        {
            CommonFunctions.CallAction(mOnClose);
        })));
        GiftSystem.Instance.RecordGift(mPack);
    }

    public override void HandleOnClose()
    {
        gameObject.SetActive(false);
        CommonFunctions.CallAction(mOnClose);

        GiftSystem.Instance.RecordGift(mPack);
    }

    private void InitItemInfo()
    {
        // Every slot is hidden first so slots from an earlier pack do not linger. Only as many
        // slots as both arrays allow are then filled: with 5 slots and 3 items, slots 0 to 2 show,
        // and only the first is flagged true.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mPack.items.Length && i < items.Length; i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].OnShow(mPack.items[i], i == 0);
        }
    }

    public void OnShow(List<BaseItem> showItems, PackItem packItem = null)
    {
        var owner = this.GetComponent<UINewDlg>();
        // The close callback is read from the owning dialog before the null check, so it is set
        // even when showItems is null and nothing is shown.
        mOnClose = owner.mParam.GetDel();
        if (showItems == null)
        {
            return;
        }
        itemArray = showItems;
        mPack = packItem;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < itemArray.Count && i < items.Length; i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].OnShow(itemArray[i], i == 0);
        }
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
}
