/*
 * Connects the game to an Android Java plugin: each query calls a static method on the plugin
 * class and passes this GameObject's name as the reply target, and the results arrive through the
 * public On...Result methods. Each query stores a callback that its result method fires once and
 * then clears. If the plugin call throws, the callback is fired at once with a fallback value.
 * Start loads the plugin class and requests the config, whose JSON reply configures WeChat
 * sharing.
 */
using UnityEngine;
using System;

public class AvosCloud : MonoBehaviour {
	private static AvosCloud _sInstance;

	private AndroidJavaClass avosClass;
	private AndroidJavaObject avosObject;

	private System.Action<string> _giftCodeQueryResult;
	private System.Action<string> _noticeQueryResult;
	
	/// <summary>
	/// Adding the component runs Awake right away, which sets the same instance, so both paths end
	/// with one shared object.
	/// </summary>
	public static AvosCloud Instance{
		get{
			if(_sInstance == null){
				_sInstance = new GameObject("AvosCloud").AddComponent<AvosCloud>();
			}
			return _sInstance;
		}
	}

	void Awake(){
		if (_sInstance == null) {
			_sInstance = this;
		}
	}

	/// <summary>
	/// Clearing after the call means each stored callback runs at most once. A reply that arrives
	/// with no callback stored is dropped.
	/// </summary>
	public void OnGiftCodeQueryResult(string sGiftSN){
		if(_giftCodeQueryResult != null){
			_giftCodeQueryResult(sGiftSN);
			_giftCodeQueryResult = null;
		}
	}

	public void OnNoticeQueryResult(string sData){
		if(_noticeQueryResult != null){
			_noticeQueryResult(sData);
			_noticeQueryResult = null;
		}
	}

	// 回调
	public void OnConfigQueryResult(string sConfig){
		// A null or empty reply leaves the existing Global.gameconfig unchanged.
		if(!string.IsNullOrEmpty(sConfig)){
			Global.gameconfig = LitJson.JsonMapper.ToObject<GameConfig>(sConfig);
			if(Global.gameconfig != null && Global.gameconfig.weChatShareConfig != null) {
				// The same AppId and AppSecret are applied to both the WeChat and the
				// WeChatMoments platforms.
				ShareSDKGlobal.Instance.SetPlatformConfig(cn.sharesdk.unity3d.PlatformType.WeChat, Global.gameconfig.weChatShareConfig.AppId, Global.gameconfig.weChatShareConfig.AppSecret);
				ShareSDKGlobal.Instance.SetPlatformConfig(cn.sharesdk.unity3d.PlatformType.WeChatMoments, Global.gameconfig.weChatShareConfig.AppId, Global.gameconfig.weChatShareConfig.AppSecret);
			}
		}
	}

	// 查询礼品码的回调方法，其中返回的字符串sGiftSN，如果礼品码
	// 可用，则返回0，如果需要输入手机号和手机验证码则返回1，
	// 如果礼品码不可用返回码大于1，返回始终不会是负数
	public void QueryGiftCode(string code, System.Action<string> cb){
		_giftCodeQueryResult = cb;
		try{
			// If Start failed to load avosClass, this throws and is caught, so the caller still
			// gets "2", meaning not usable.
			avosClass.CallStatic("queryGiftCode", code, gameObject.name);
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
			OnGiftCodeQueryResult("2");
		}
	}

	// 充值事件，传入充值金额
	public void payEvent(float money){
		try{
			avosClass.CallStatic("onEvent", new object[]{"Pay", money.ToString()});
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
	}

	public void QueryNotice(string channel, Action<string> cb){
		this._noticeQueryResult = cb;
		try{
			avosClass.CallStatic("queryNotice", new object[]{channel, gameObject.name});
		}catch(System.Exception ex){
			Debugger.Log(ex.Message + ", " + ex.StackTrace);
			// On failure, the notice callback receives an empty string instead of data.
			OnNoticeQueryResult(string.Empty);
		}
	}

	public void QueryConfig(string channel, string version){
		try{
			avosClass.CallStatic("queryConfig", new object[]{channel, gameObject.name});
		}catch(System.Exception ex){
			Debugger.Log(ex.Message + ", " + ex.StackTrace);
		}
	}

	// Use this for initialization
	void Start () {
		try{
			avosClass = new AndroidJavaClass("com.plugin.JXAvos.JXAvos");
		}catch(Exception ex){
			Debugger.Log(ex.Message);
		}
	
		// This runs even if the class load above failed; the catch in QueryConfig then logs the
		// error.
		QueryConfig(CommonFunctions.ParseChannel(AndroidUtil.Instance.getInstallChannel()).ToString(), AndroidUtil.Instance.getBundleVersion());
	}
	
	// Update is called once per frame
	void Update () {

	}
}

/// <summary>
/// LitJson fills these public fields from JSON members with the same names.
/// </summary>
public class GameConfig{
	public WeChatShareConfig weChatShareConfig;
}

public class WeChatShareConfig {
	public bool WeChatShare;
	public string ShareURL;
	public string Title;
	public string Content;
	public string Comment;
	public string AppId;
	public string AppSecret;
}
