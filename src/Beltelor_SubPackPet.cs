/*
 * Shows a pet pack with its sale price and a "Show" animation, and hides it when the player
 * already owns a pet it contains. It opens either through the base pack flow with only mPack, or
 * through OnShow with an explicit item list, which sets aloneShow. handleOnBuy follows that flag.
 * The base flow buys through GiftSystem.BuyPack and shows the list it returns, while the OnShow
 * flow pays mPack.price through ExpendMgr and dispatches the stored list itself. In both flows the
 * panel hides, and mOnClose runs when the award dialog closes or the purchase fails.
 */
using UnityEngine;

using System.Collections.Generic;

public class Beltelor_SubPackPet : BelteLor_SubPack
{
    private List<BaseItem> itemArray;
    [SerializeField]
    private Animator animator;
    /// <summary>
    /// Set only by OnShow; nothing in this class clears it.
    /// </summary>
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
    /// Returns false as soon as any Pet item is already owned, checked with isOwnPet(id, 1). A pack
    /// holding three pets, one of them owned, is therefore not shown.
    /// </summary>
    protected override bool CheckPack()
    {
        Debugger.Log("--------");
        bool isShow = true;
        for (int i = 0; i < mPack.items.Length; i++)
        {
            if (mPack.items[i].type == ItemType.Pet && PetManager.Instance.isOwnPet(mPack.items[i].id, 1))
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
        // mPack must be assigned before InitBaseInfo, which reads mPack.salePrice, so a null
        // packItem fails there.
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
                Debugger.LogError(ex.Message);
                Destroy(this.gameObject);
            }
        }
        else
        {
            // The item list came from the caller, so it is dispatched here only after the payment
            // callback reports success.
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
