using System;

/// <summary>
/// Reviving in a stage for jewels; the cost grows with the revives so far.
/// </summary>
public class ReviveSystem
{
    private static ReviveSystem sInstance;
    public static ReviveSystem Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ReviveSystem();
            }
            return sInstance;
        }
    }

    // The revive that waits on the less-jewel dialog, while that dialog is up.
    private Action<bool> mWaiting;
    private UINewDlg mWaitDlg;

    /// <summary>
    /// Jewels for the next revive: the list entry for the revives so far, the last one past its
    /// end.
    /// </summary>
    public int GetPrice()
    {
        int reviveTimes = SceneManager.Instance.reviveTimes;
        int[] nums = SysConfig.Instance.IdMap_ReviveProp_NumList;
        return reviveTimes >= nums.Length ? nums[nums.Length - 1] : nums[reviveTimes];
    }

    /// <summary>
    /// Spends the jewels and revives, then cb(true); false, with nothing spent, when short.
    /// </summary>
    public bool Revive(Action<bool> cb)
    {
        if (!JewelMgr.Instance.SpendJewel(GetPrice()))
        {
            return false;
        }
        SceneManager.Instance.reviveTimes++;
        if (SimDriving.Instance)
        {
            SimDriving.Instance.SetControllable(true);
        }
        if (cb != null)
        {
            cb(true);
        }
        return true;
    }

    /// <summary>
    /// Revives for jewels. When short, the less-jewel dialog offers them: buying there revives
    /// and answers cb, closing it answers cb(false). Asked again while the dialog is up (its OK
    /// without quick pay), it pays money for the jewels at once.
    /// </summary>
    public void ReviveByMoney(Action<bool> cb)
    {
        if (mWaitDlg == null)
        {
            if (Revive(cb))
            {
                return;
            }
            mWaiting = cb;
            UIDlgMount.ShowDlg(PluginActive.Instance.MM ? UIDlgId.JewelLessDlgMM : UIDlgId.JewelLessDlg,
                Params.Factory.Create(Tuple.Create<int, Action<bool>>(GetPrice(), (bool bought) => OnJewelBought(bought))), out mWaitDlg);
            if (mWaitDlg == null)
            {
                OnJewelBought(false);
            }
            return;
        }
        Action<bool> answer = (bool bought) =>
        {
            bool revived = OnJewelBought(bought);
            if (cb != null)
            {
                cb(revived);
            }
        };
        if (JewelMgr.Instance.jewel >= GetPrice())
        {
            answer(true);
        }
        else
        {
            ExpendMgr.instance.BuyJewelByNum(GetPrice(), answer);
        }
    }

    // Ends the wait: revives the waiting revive with the jewels bought, or answers it false.
    bool OnJewelBought(bool bought)
    {
        Action<bool> waiting = mWaiting;
        mWaiting = null;
        bool revived = bought && Revive(waiting);
        if (!revived && waiting != null)
        {
            waiting(false);
        }
        return revived;
    }
}
