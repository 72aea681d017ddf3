// Stand-in for the game's Java classes (com.util.UtilAPI, com.util.PayUtil, com.util.SDKControl, com.plugin.JXAvos.JXAvos), registered under their Java names.
using System.Runtime.CompilerServices;
using UnityEngine;

// Runs as the stubs assembly loads, before any AndroidJavaClass is made.
static class JavaClassRegistration
{
#pragma warning disable CA2255
    [ModuleInitializer]
#pragma warning restore CA2255
    internal static void Register()
    {
        AndroidJavaRegistry.Register("com.util.UtilAPI", typeof(JavaUtilAPI));
        AndroidJavaRegistry.Register("com.util.PayUtil", typeof(JavaPayUtil));
        AndroidJavaRegistry.Register("com.util.SDKControl", typeof(JavaSDKControl));
        AndroidJavaRegistry.Register("com.plugin.JXAvos.JXAvos", typeof(JavaJXAvos));
    }
}

// com.util.UtilAPI: the host's settings, one getter each.
public class JavaUtilAPI
{
    static readonly JavaUtilAPI instance = new JavaUtilAPI();

    public static JavaUtilAPI Instance() { JavaHost.Log("UtilAPI", "Instance"); return instance; }

    // A call with an argument is keyed with it: "getPopupEntityData(12)".
    static string Get(string method, params object[] args)
    {
        JavaHost.Log("UtilAPI", method, args);
        return JavaHost.Setting(args.Length == 0 ? method : method + "(" + string.Join(", ", args) + ")");
    }

    public int QuickPay() { return int.Parse(Get("QuickPay")); }
    public string getUserInfo() { return Get("getUserInfo"); }
    public int WeChat() { return int.Parse(Get("WeChat")); }
    public string getAppVersion() { return Get("getAppVersion"); }
    public string getInstallChannel() { return Get("getInstallChannel"); }
    public string getProvinceID() { return Get("getProvinceID"); }
    public string getChannelId() { return Get("getChannelId"); }
    public string getPopupEntityData(int index) { return Get("getPopupEntityData", index); }
    public int getButtonType() { return int.Parse(Get("getButtonType")); }
    public int getExitType() { return int.Parse(Get("getExitType")); }
    public string getPackname() { return Get("getPackname"); }
    public int IsLottery() { return int.Parse(Get("IsLottery")); }
    public int IsQQActivity() { return int.Parse(Get("IsQQActivity")); }
    public int SalePriceObvious() { return int.Parse(Get("SalePriceObvious")); }
    public int CustomOrder() { return int.Parse(Get("CustomOrder")); }
    public int InterfaceShowAdWithType(int type) { return int.Parse(Get("InterfaceShowAdWithType", type)); }
    public void InterfaceHideWithType(int type) { JavaHost.Log("UtilAPI", "InterfaceHideWithType", type); }
}

// com.util.PayUtil: the channel's billing and exit. Every order answers unpaid unless a test set
// JavaHost.PayAnswersPaid.
public class JavaPayUtil
{
    // The object named at the last Instance call hears every pay result.
    internal static string listenerName;

    public static JavaPayUtil Instance(string listener)
    {
        JavaHost.Log("PayUtil", "Instance", listener);
        listenerName = listener;
        return new JavaPayUtil();
    }

    // Replies "code|0" when paid, "code|1" when not.
    internal static void Answer(string code)
    {
        JavaHost.SendMessage(listenerName, "OnPayResult", code + "|" + (JavaHost.PayAnswersPaid ? "0" : "1"));
    }

    public void Order(string code) { JavaHost.Log("PayUtil", "Order", code); Answer(code); }
    public int GetDefaultID() { JavaHost.Log("PayUtil", "GetDefaultID"); return IntSetting("GetDefaultID"); }
    public int exitGameUseChannel() { JavaHost.Log("PayUtil", "exitGameUseChannel"); return IntSetting("exitGameUseChannel"); }
    public void ExitGame() { JavaHost.Log("PayUtil", "ExitGame"); }
    public void SDKLogin() { JavaHost.Log("PayUtil", "SDKLogin"); }
    public void GamePause() { JavaHost.Log("PayUtil", "GamePause"); }
    public void MoreGame() { JavaHost.Log("PayUtil", "MoreGame"); }

    static int IntSetting(string key)
    {
        string value;
        return JavaHost.Settings.TryGetValue(key, out value) ? int.Parse(value) : 0;
    }
}

// com.util.SDKControl: the licence check and the SDK's own billing.
public class JavaSDKControl
{
    // 0 is the refusing answer (AndroidUtil.checkApk passes only a non-zero flag); it always refuses.
    public static int checkApkMd5(string key) { JavaHost.Log("SDKControl", "checkApkMd5", key); return 0; }

    public static void pay(string code, string extra)
    {
        JavaHost.Log("SDKControl", "pay", code, extra);
        JavaPayUtil.Answer(code);
    }
}

// com.plugin.JXAvos.JXAvos: the cloud backend, answering from the host's tables.
public class JavaJXAvos
{
    public static void queryConfig(string channel, string objName)
    {
        JavaHost.Log("JXAvos", "queryConfig", channel, objName);
        JavaHost.SendMessage(objName, "OnConfigQueryResult", Lookup(JavaHost.Configs, channel, ""));
    }

    public static void queryNotice(string channel, string objName)
    {
        JavaHost.Log("JXAvos", "queryNotice", channel, objName);
        JavaHost.SendMessage(objName, "OnNoticeQueryResult", Lookup(JavaHost.Notices, channel, ""));
    }

    // "0" usable, "1" needs a phone check, "2" or more unusable.
    public static void queryGiftCode(string code, string objName)
    {
        JavaHost.Log("JXAvos", "queryGiftCode", code, objName);
        JavaHost.SendMessage(objName, "OnGiftCodeQueryResult", Lookup(JavaHost.GiftCodes, code, "2"));
    }

    public static void onEvent(string eventId, string value) { JavaHost.Log("JXAvos", "onEvent", eventId, value); }

    static string Lookup(System.Collections.Generic.Dictionary<string, string> table, string key, string none)
    {
        string value;
        return key != null && table.TryGetValue(key, out value) ? value : none;
    }
}
