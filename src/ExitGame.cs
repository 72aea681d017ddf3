using System;
using UnityEngine;

/// <summary>
/// Beside Global: the back key sends ExitGame, then the channel's exit or the exit dialog.
/// </summary>
public class ExitGame : MonoBehaviour
{
    /// <summary>
    /// True while the exit dialog is up (its cancel clears it).
    /// </summary>
    public static bool isShow;

    void Awake()
    {
        isShow = false;
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape) || isShow)
            return;
        GameNodeMessage.Instance.BroadCast(GameNode.ExitGame);
        if (PayUtil.Instance.exitGameUseChannel())
        {
            PayUtil.Instance.ExitGame();
            return;
        }
        UINewDlg dlg;
        UIDlgMount.ShowDlg(UIDlgId.ExitDlg, Params.Factory.Create(new Action(PayUtil.Instance.ExitGame)), out dlg);
        isShow = dlg != null;
    }
}
