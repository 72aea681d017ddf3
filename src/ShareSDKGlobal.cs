using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEngine;
using cn.sharesdk.unity3d;
using LitJson;


[RequireComponent(typeof(ShareSDK))]
public class ShareSDKGlobal : MonoBehaviour
{ 

    public static ShareSDKGlobal Instance ;

    private ShareSDK ssdk;

    void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        ssdk.shareHandler = OnShareResultHandler;
        ssdk.authHandler = OnAuthResultHandler;
        ssdk.showUserHandler = OnGetUserInfoResultHandler;
        ssdk.getFriendsHandler = OnGetFriendsResultHandler;
        ssdk.followFriendHandler = OnFollowFriendResultHandler;
    }

    public void SetPlatformConfig(PlatformType platform, string appId, string appSecret) {
        switch (platform)
        {
            case PlatformType.WeChat:
                {
                    ssdk.devInfo.wechat.AppId = appId;
                    ssdk.devInfo.wechat.AppSecret = appSecret;
                    break;
                }
            case PlatformType.WeChatMoments:
                {
                    ssdk.devInfo.wechatMoments.AppId = appId;
                    ssdk.devInfo.wechatMoments.AppSecret = appSecret;
                    break;
                }
        }
        Type type = ssdk.devInfo.GetType();
        Hashtable setting = new Hashtable();
        FieldInfo[] fieldInfos = type.GetFields();
        foreach (FieldInfo field in fieldInfos)
        {
            DevInfo value = (DevInfo)field.GetValue(ssdk.devInfo);
            int platformId = (int)value.GetType().GetField("type").GetValue(value);
            FieldInfo[] childFieldInfos = value.GetType().GetFields();
            Hashtable subsetting = new Hashtable();
            foreach (FieldInfo subField in childFieldInfos)
            {
                if ("type".EndsWith(subField.Name))
                {
                    continue;
                }
                if ("Enable".EndsWith(subField.Name) || "ShareByAppClient".EndsWith(subField.Name) || "BypassApproval".EndsWith(subField.Name))
                {
                    subsetting.Add(subField.Name, Convert.ToString(subField.GetValue(value)).ToLower());
                }
                else
                {
                    subsetting.Add(subField.Name, Convert.ToString(subField.GetValue(value)));
                }
            }
            setting.Add(platformId, subsetting);
        }
        ssdk.SetPlatformConfig(setting);
    }

		
    void OnFollowFriendResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        Debugger.Log ("OnFollowFriendResultHandler");
    }

    void OnGetFriendsResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        Debugger.Log ("OnGetFriendsResultHandler");
    }

    void OnGetUserInfoResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        Debugger.Log ("OnGetUserInfoResultHandler");
    }

    void OnAuthResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable data)
    {
        Debugger.Log ("OnAuthResultHandler");
    }

    private Action<bool> _shareResult;

    public void WeChatShareContent(string text, Action<bool> cb = null)
    {
        _shareResult = cb;
		StartCoroutine (copy ("icon_avatar.png", delegate {
            try {
                WeChatShareConfig config = Global.gameconfig.weChatShareConfig;
                Debug.Log(JsonMapper.ToJson(config));
                ShareContent content = new ShareContent();
                content.SetTitle(config.Title);
                content.SetText(config.Content);
                content.SetTitleUrl(config.ShareURL);
                content.SetImagePath(Application.persistentDataPath + "/icon_avatar.png");
                content.SetSite(config.Comment);
                content.SetSiteUrl(config.ShareURL);
                content.SetUrl(config.ShareURL);
                content.SetComment(config.Comment);
                content.SetShareType((int)ContentType.Image);
                ssdk.ShowPlatformList(null,content, 100, 100);
            }
            catch (Exception e) {
                Debug.Log(e);
                if (_shareResult != null){
                    _shareResult(false);
                }
            }
        }));
    }

    void OnShareResultHandler (int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            if (_shareResult != null){
                _shareResult(true);
                _shareResult = null;
            }
        } else if (state == ResponseState.Fail) {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
            if (_shareResult != null){
                _shareResult(false);
                _shareResult = null;
            }
        } else if (state == ResponseState.Cancel) {
            if (_shareResult != null){
                _shareResult(false);
                _shareResult = null;
            }
        }
    }

    private string getStreamingPath_for_www(){
        string fileHead = "file://";
#if UNITY_IOS
        fileHead = string.Empty;
#endif
        return fileHead + Application.streamingAssetsPath + "/";
    }
    private IEnumerator copy(string fileName, Action cb){
        string src = getStreamingPath_for_www()+fileName;
        string des = Application.persistentDataPath+"/"+fileName;
        if (File.Exists (des)) {
            if (cb != null) {
                cb();
            }
            yield break;
        }
        
        WWW www = new WWW (src);

        yield return www;
        
        if(!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("www.error:"+www.error);  
        }
        else
        {
            FileStream fsDes = File.Create(des);
            fsDes.Write (www.bytes, 0, www.bytes.Length);
            fsDes.Flush ();
            fsDes.Close();
        }
        
        www.Dispose();
        
        if (cb != null) {
            cb();
        }
    }
}
