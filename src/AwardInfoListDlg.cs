using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Lists the items given (one "name xnum" line each); closing runs the opener's action.
/// </summary>
public class AwardInfoListDlg : UINewDlg
{
    [SerializeField] private UILabel label;

    private Action mOnClose;

    protected override void OnShow()
    {
        var val = mParam == null ? null : mParam.Getobject() as Tuple<List<BaseItem>, Action>;
        if (val == null)
            return;
        mOnClose = val.mVal2;
        StringBuilder text = new StringBuilder();
        if (val.mVal1 != null)
        {
            foreach (BaseItem item in val.mVal1)
            {
                if (item == null)
                    continue;
                if (text.Length > 0)
                    text.Append('\n');
                // Names are localized by "<type>_<id>", e.g. "Prop_1".
                text.Append(string.Format(Localization.Get("Award_Item"), Localization.Get(item.type + "_" + item.id), item.num));
            }
        }
        label.text = text.ToString();
    }

    public void HandOnClose()
    {
        Action act = mOnClose;
        mOnClose = null;
        OnHide();
        if (act != null)
            act();
    }
}
