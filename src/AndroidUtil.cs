/*
 * Wraps a Java utility object reached through Unity's Android bridge and exposes its settings as
 * typed C# values. The shared instance is created on first access; its constructor looks up the
 * Java class once and fetches that class's instance object. Every query then goes through a
 * generic helper that makes the Java call and returns a caller-supplied fallback when the call
 * throws, so in the editor, or after a failed lookup, each getter yields its fallback. Many
 * getters read numbered fields through one Java method and turn the string they get back into an
 * int, a bool or an array.
 */
using UnityEngine;
using System;

public class AndroidUtil
{
    private static AndroidUtil sInstance;

    AndroidJavaClass util_class;
    AndroidJavaObject util_object;

    public AndroidUtil()
    {
        try
        {
            // If this lookup or the Instance call throws, the fields stay null; later calls on
            // them throw inside the helpers, which catch the exception and return their fallback.
            util_class = new AndroidJavaClass("com.util.UtilAPI");
            util_object = util_class.CallStatic<AndroidJavaObject>("Instance");

        }
        catch (Exception e)
        {
            Debugger.Log(e.Message);
        }
    }

    public static AndroidUtil Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new AndroidUtil();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Calls a static method on the Java class; on any exception the fallback is returned and the
    /// message is logged.
    /// </summary>
    private T UtilStaticMethod<T>(T defaultValue, string method, params object[] args)
    {
        T result = defaultValue;
        try
        {
            result = util_class.CallStatic<T>(method, args);
        }
        catch (System.Exception e)
        {
            result = defaultValue;
            Debugger.Log(e.Message);
        }
        return result;
    }

    /// <summary>
    /// Same pattern as the static helper, but on the instance object, and the log line also names
    /// the Java method so a failing query can be found.
    /// </summary>
    private T UtilMethod<T>(T defaultValue, string method, params object[] args)
    {
        T result = defaultValue;
        try
        {
            result = util_object.Call<T>(method, args);
        }
        catch (System.Exception e)
        {
            result = defaultValue;
            Debugger.Log(e.Message + ", method:" + method);
        }
        return result;
    }

    /// <summary>
    /// Variant for Java methods with no return value; failures are only logged.
    /// </summary>
    private void UtilMethodVoid(string method, params object[] args)
    {
        try
        {
            util_object.Call(method, args);
        }
        catch (System.Exception e)
        {
            Debugger.Log(e.Message + ", method:" + method);
        }
    }

    public bool IsQuickPay()
    {
        // The Java side answers with an int and only 1 counts as true, so the fallback 0 reads as
        // false.
        return UtilMethod<int>(0, "QuickPay") == 1;
    }

    public string getUserInfo()
    {
        return UtilMethod<string>("379|5235|0|0|21|65|0", "getUserInfo");
    }

    public bool isWeChatPay()
    {
        return UtilMethod<int>(0, "WeChat") == 1;
    }

    public string getBundleVersion()
    {
        return UtilMethod<string>("1.0", "getAppVersion");
    }

    public string getInstallChannel()
    {
        return UtilMethod<string>("2200000014", "getInstallChannel");
    }

    public string getProvinceID()
    {
        // A '/' is appended to whatever comes back, so the fallback gives "21/".
        return UtilMethod<string>("21", "getProvinceID") + '/';
    }

    public string getChannelId()
    {
        return UtilMethod<string>("5235", "getChannelId");
    }

    public string GetPackStyle()
    {
        return UtilMethod<string>("1", "getPopupEntityData", 11);
    }

    public int GetBtnFont()
    {
        // The string field is parsed here and not inside the helper, so a non-numeric value throws
        // a FormatException to the caller.
        return int.Parse(UtilMethod<string>("1", "getPopupEntityData", 12));
    }

    public int getRolePackCode()
    {
        return int.Parse(UtilMethod<string>("2", "getPopupEntityData", 13));
    }

    public int getShowRoleProbability()
    {
        return int.Parse(UtilMethod<string>("0", "getPopupEntityData", 14));
    }

    /// <summary>
    /// Returns one dash-separated entry from field 9, but only when WeChat pay is on; for example
    /// "a-b-c" with index 1 gives "b", and index 3 gives "default".
    /// </summary>
    public string getPayType(int index)
    {
        string ret = "default";
        if (isWeChatPay())
        {
            string retStr = UtilMethod<string>("default", "getPopupEntityData", 9);
            string[] array = retStr.Split('-');
            if (index < array.Length)
            {
                ret = array[index];
            }
        }
        return ret;
    }

    public bool getEncrypt()
    {
        // True only when field 8 is exactly "0", so the fallback "1" gives false.
        return UtilMethod<string>("1", "getPopupEntityData", 8) == "0";
    }

    public int[] getRevivePayList()
    {
        string retStr = UtilMethod<string>("105-106-107-108", "getPopupEntityData", 7);
        
        // An empty answer is replaced with the same list the fallback uses.
        if (retStr == string.Empty)
            retStr = "105-106-107-108";

        // Each dash-separated part must parse as an int; for example "105-106" becomes [105, 106].
        string[] ret = retStr.Split('-');
        int[] retInt = new int[ret.Length];
        for (int i = 0; i < ret.Length; i++)
        {
            retInt[i] = int.Parse(ret[i]);
        }
        return retInt;
    }

    public bool checkApk()
    {
        bool ret = true;
        try
        {
            int flag = AndroidTools.SDKControl.CallStatic<int>("checkApkMd5","YOUR_APK_CHECK_KEY");
            // Any nonzero flag counts as true, and an exception counts as false.
            ret = flag != 0 ? true : false;
        }
        catch (System.Exception e)
        {
            ret = false;
            Debugger.Log(e.Message);
        }
        return ret;
    }

    public string getUserId() 
    {
        return string.Empty;
    }

    public void toast(string showinf)
    {
    }

    public bool IsGetButton()
    {
        return UtilMethod<int>(0, "getButtonType") == 1;
    }

    public bool IsSelectClose()
    {
        
        // Because the fallback is 1, a failed call reads as true here.
        return UtilMethod<int>(1, "getExitType") == 1;
    }

    public string getBundleIdentifier()
    {
        return UtilMethod<string>("Editor", "getPackname");
    }

    public bool IsLottery()
    {
        return UtilMethod<int>(1, "IsLottery") == 1;
    }

    public bool IsQQActivity()
    {
        return UtilMethod<int>(0, "IsQQActivity") == 1;
    }

    public bool SalePriceObvious()
    {
        // The test is inverted: true only when the Java side returns 0, so the fallback 1 gives
        // false.
        return UtilMethod<int>(1, "SalePriceObvious") == 0;
    }

    public bool CustomOrder()
    {
        return UtilMethod<int>(0, "CustomOrder") == 1;
    }

    public bool InterfaceShowAdWithType(ADType type)
    {
        // True when the Java side returns 108; that is also the fallback, so a failed call reads
        // as true.
        return UtilMethod<int>(108, "InterfaceShowAdWithType", (int)type) == 108;
    }

    public void InterfaceHideWithType(ADType type)
    {
        UtilMethodVoid("InterfaceHideWithType", (int)type);
    }
}
