// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d): keeps the platform config and answers a share through shareHandler with the host's chosen outcome.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo = 1, QZone = 6, WeChat = 22, WeChatMoments = 23, QQ = 24 }

    public enum ResponseState { Begin = 0, Success = 1, Fail = 2, Cancel = 3 }

    public enum ContentType { Auto = 0, Text = 1, Image = 2, Webpage = 4, Music = 5, Video = 6, App = 7 }

    // Read by reflection: the public `type` field, and the Enable, ShareByAppClient and
    // BypassApproval flags written as "true"/"false".
    public class DevInfo
    {
        public bool Enable = true;
    }

    public class WeChat : DevInfo
    {
        public int type = (int)PlatformType.WeChat;
        public string AppId = "";
        public string AppSecret = "";
        public bool BypassApproval = false;
    }

    public class WeChatMoments : DevInfo
    {
        public int type = (int)PlatformType.WeChatMoments;
        public string AppId = "";
        public string AppSecret = "";
        public bool BypassApproval = false;
    }

    // Every public field is a DevInfo: ShareSDKGlobal walks them all.
    public class DevInfoSet
    {
        public WeChat wechat = new WeChat();
        public WeChatMoments wechatMoments = new WeChatMoments();
    }

    public class ShareContent
    {
        public Hashtable shareParams = new Hashtable();

        public void SetTitle(string title) { shareParams["title"] = title; }
        public void SetText(string text) { shareParams["text"] = text; }
        public void SetTitleUrl(string url) { shareParams["titleUrl"] = url; }
        public void SetImagePath(string path) { shareParams["imagePath"] = path; }
        public void SetSite(string site) { shareParams["site"] = site; }
        public void SetSiteUrl(string url) { shareParams["siteUrl"] = url; }
        public void SetUrl(string url) { shareParams["url"] = url; }
        public void SetComment(string comment) { shareParams["comment"] = comment; }
        public void SetShareType(int type) { shareParams["shareType"] = type; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        // How the next share ends; set by the host or a test.
        public static ResponseState NextResponse = ResponseState.Cancel;
        static int reqID;

        public DevInfoSet devInfo = new DevInfoSet();
        public EventHandler shareHandler;
        public EventHandler authHandler;
        public EventHandler showUserHandler;
        public EventHandler getFriendsHandler;
        public EventHandler followFriendHandler;

        // The last table given to SetPlatformConfig, and the last content shared.
        public Hashtable lastConfig { get; private set; }
        public ShareContent lastContent { get; private set; }

        public void SetPlatformConfig(Hashtable configs)
        {
            lastConfig = configs;
        }

        // The user's pick and the platform's reply are the host's NextResponse, answered at once.
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            lastContent = content;
            int id = ++reqID;
            PlatformType type = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.WeChat;
            Hashtable data = new Hashtable();
            if (NextResponse == ResponseState.Fail)
            {
                data["msg"] = "share failed";
                data["stack"] = "";
            }
            if (shareHandler != null) shareHandler(id, NextResponse, type, data);
            return id;
        }
    }
}
