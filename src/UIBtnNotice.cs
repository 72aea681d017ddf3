using UnityEngine;
using System;

public class UIBtnNotice : MonoBehaviour
{
    [SerializeField]
    private GameObject Container;
    /// <summary>
    /// 公告数据
    /// </summary>
    private string _data;

    // Use this for initialization
    void Start()
    {
        // The announcement is looked up by install channel, so each channel can carry its own
        // notice or none.
        AvosCloud.Instance.QueryNotice(CommonFunctions.ParseChannel(AndroidUtil.Instance.getInstallChannel()).ToString(), NoticeEnable);
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 显示按钮
    /// </summary>
    /// <param name="sData"></param>
    private void NoticeEnable(string sData)
    {
        // An empty or null reply leaves the button hidden and the notice text unset.
        if (!String.IsNullOrEmpty(sData))
        {
            _data = sData;
            Container.SetActive(true);
        }
    }
    /// <summary>
    /// 打开公告面板
    /// </summary>
    public void HandlerBtnShowNotice()
    {
        // The raw reply string is handed on unparsed; the dialog decodes it.
        UIDlgMount.ShowDlg(UIDlgId.NoticeDlg, Params.Factory.Create(_data));
    }
}
