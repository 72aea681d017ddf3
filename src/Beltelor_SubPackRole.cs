/*
 * Shows a role pack with its sale price and a "Show" animation, and hides it when a role it
 * contains already has an avatar uid. OnShow sets aloneShow and supplies the item list.
 * handleOnBuy then pays mPack.price through ExpendMgr and dispatches that list. Without OnShow,
 * the purchase goes through GiftSystem.BuyPack and shows the list it returns. Closing can first
 * ask the player to confirm. Every ending hides the panel and runs mOnClose, except a throwing
 * BuyPack, which destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Beltelor_SubPackRole : BelteLor_SubPack
{
    [SerializeField]
    private Animator animator;

    private List<BaseItem> itemArray;

    private bool aloneShow;

    protected override void InitCustomInfo()
    {
        base.InitCustomInfo();
        animator.SetBool("Show", true);
    }

    protected override void InitBaseInfo()
    {
        base.InitBaseInfo();
        scaleInfo.text = mPack.salePrice;
    }

    /// <summary>
    /// Returns false as soon as any RoleData item maps to a non-zero avatar uid through
    /// GetAvatarUidByIndex. Items of other types never hide the pack.
    /// </summary>
    protected override bool CheckPack()
    {
        bool isShow = true;
        for (int i = 0; i < mPack.items.Length; i++)
        {
            if (mPack.items[i].type == ItemType.RoleData && RoleManager.Instance.GetAvatarUidByIndex(mPack.items[i].id) != 0)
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
        if (showItems == null)
        {
            return;
        }
        itemArray = showItems;
        aloneShow = true;
        // Must be set before InitBaseInfo, which reads salePrice from mPack.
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

    public override void HandleOnClose()
    {
        try
        {
            // When IsSelectClose is true, closing first shows a Select dialog with the Pack_Close
            // text. Yes runs the same purchase as the buy button; no hides the panel and runs
            // mOnClose.
            if (AndroidUtil.Instance.IsSelectClose())
            {
                UIDlgMount.ShowDlg(UIDlgId.Select, Params.Factory.Create(Tuple.Create(Localization.Get("Pack_Close"), new System.Action<bool>((select) =>
                {
                    if (select)
                    {
                        handleOnBuy();
                    }
                    else
                    {
                        gameObject.SetActive(false);
                        CommonFunctions.CallAction(mOnClose);
                    }
                }))));
            }
            else
            {
                gameObject.SetActive(false);
                CommonFunctions.CallAction(mOnClose);
            }
        }
        catch (System.Exception e)
        {
            // Any exception while opening the prompt still hides the panel and runs mOnClose, so
            // the close callback is not skipped.
            Debugger.LogError(e.Message);
            gameObject.SetActive(false);
            CommonFunctions.CallAction(mOnClose);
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
            catch (System.Exception e)
            {
                Debugger.LogError(e.Message);
                Destroy(gameObject);
            }
        }
        else
        {
            // Payment path for packs opened by OnShow: the stored itemArray is dispatched only
            // after Buy reports success.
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
