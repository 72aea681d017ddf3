using System;
using System.Collections.Generic;

public static class AwardInfo
{
    /// <summary>
    /// Opens the award list with the one item; onClose runs when it closes.
    /// </summary>
    public static void ShowAward(BaseItem item, Action onClose)
    {
        UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(
            new Tuple<List<BaseItem>, Action>(new List<BaseItem> { item }, onClose)));
    }
}
