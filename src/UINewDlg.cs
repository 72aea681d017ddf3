using System;

/// <summary>
/// A dialog UIDlgMount mounts; mParam is what its opener handed over.
/// </summary>
public class UINewDlg : UIDisplayBase
{
    public Params.Param mParam;

    public event Action<Params.Param> onParamChange;

    /// <summary>
    /// A dialog shown again while mounted gets the new param here.
    /// </summary>
    public void ChangeParam(Params.Param param)
    {
        mParam = param;
        if (onParamChange != null)
            onParamChange(param);
    }

    protected void OnHide()
    {
        UIDlgMount.UnMount(this);
    }
}
