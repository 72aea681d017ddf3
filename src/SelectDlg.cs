using System;
using UnityEngine;

/// <summary>
/// Asks a yes/no question (UIDlgId.Select); the answer goes to the opener's Action&lt;bool&gt;
/// once the dialog is closed.
/// </summary>
public class SelectDlg : UINewDlg
{
    [SerializeField] private UILabel label;

    private Action<bool> mOnSelect;

    protected override void OnShow()
    {
        var val = mParam == null ? null : mParam.Getobject() as Tuple<string, Action<bool>>;
        if (val == null)
            return;
        label.text = val.mVal1;
        mOnSelect = val.mVal2;
    }

    public void handleOnOk()
    {
        Answer(true);
    }

    public void handleOnCancel()
    {
        Answer(false);
    }

    void Answer(bool select)
    {
        Action<bool> act = mOnSelect;
        mOnSelect = null;
        OnHide();
        if (act != null)
            act(select);
    }
}
