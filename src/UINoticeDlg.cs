/*
 * Fills a notice dialog from a JSON string parameter, setting title and content labels from its
 * Title and Content keys before the base show runs.
 */
using UnityEngine;
using System.Collections;
using System;

public class UINoticeDlg : UINewDlg 
{
    /// <summary>
    /// 公告标题
    /// </summary>
    [SerializeField]
    private UILabel title;
    /// <summary>
    /// 公告内容
    /// </summary>
    [SerializeField]
    private UILabel content;
    /// <summary>
    /// 显示时
    /// </summary>
    protected override void OnShow()
    {
        if (mParam == null)
            return;

        Hashtable _data = MiniJSON.jsonDecode(mParam.GetString()) as Hashtable;
        if (_data == null)
        {
            // Text that does not decode to an object hides the dialog instead of showing it.
            OnHide();
            return;
        }
        if (_data["Title"]!=null)//公告标题
        {
            title.text = _data["Title"].ToString();
        }
        if (_data["Content"] != null)//公告内容
        {
            content.text = _data["Content"].ToString();
        }
        base.OnShow();
    }
}
