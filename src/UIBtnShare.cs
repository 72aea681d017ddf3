/*
 * Shows the share button only when the game config enables WeChat sharing. After each successful
 * share it grants a reward chosen by how many rewarded shares were already made today, keeping the
 * day and count in PlayerData.
 */
using UnityEngine;
using System;

public class UIBtnShare : MonoBehaviour
{
    [SerializeField]
    private GameObject Container;
    private static Action<bool> nm;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 时时判断依据是否为微信分享
    /// </summary>
    void OnEnable()
    {
        // Rechecked on every enable; any null link in the config chain hides the button.
        if (Global.gameconfig != null && Global.gameconfig.weChatShareConfig != null && Global.gameconfig.weChatShareConfig.WeChatShare)
        {
            Container.SetActive(true);
        }
        else
            Container.SetActive(false);
    }

    public void HandlerBtnShare()
    {
        
        ShareSDKGlobal.Instance.WeChatShareContent(String.Empty, result =>
        {
            if (result)//是否分享成功
            {
                // The -1 default never equals a day number, so with nothing saved the count starts
                // at 0.
                int day = PlayerData.GetInt("SaveDay", -1);
                int count = 0;
                // The day is stored as a day number, so the same date in another month is a new day.
                if (day == DateTime.Now.Ticks / TimeSpan.TicksPerDay)//是否是一天分享
                {
                    count = PlayerData.GetInt("ShareCount", 0);
                }
                BaseItem item = null;
                // Counts 0, 1 and 2 give the day's first, second and third rewards; at 3 or more
                // item stays null, so nothing is granted or saved.
                switch (count)
                {
                    case 0:
                        item = BaseItem.Create(ItemType.Prop, 402, 1);
                        break;
                    case 1:
                        item = BaseItem.Create(ItemType.Prop, PropManager.GOLD, 20000);
                        break;
                    case 2:
                        item = BaseItem.Create(ItemType.Prop, 402, 5);
                        break;
                }
                if (item != null)
                {
                    day = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerDay);
                    count++;
                    PlayerData.SetInt("SaveDay", day);//分享次数保存天数
                    PlayerData.SetInt("ShareCount", count);//分享次数
                    CommonFunctions.DispatchAward(item);//奖励
                    AwardInfo.ShowAward(item, null);//显示奖励信息
                }
            }
        });
    }

}
