// Stand-in for the device side of the Java bridge: the tables the Java classes answer from, filled by the host or a test.
using System.Collections.Generic;

public static class JavaHost
{
    // UtilAPI method name -> value returned; a name with no entry throws. A call with an argument
    // is keyed with it, e.g. "getPopupEntityData(12)".
    public static Dictionary<string, string> Settings = new Dictionary<string, string>();
    // channel -> JSON text queryConfig answers ("" when none)
    public static Dictionary<string, string> Configs = new Dictionary<string, string>();
    // channel -> JSON text queryNotice answers ("" when none)
    public static Dictionary<string, string> Notices = new Dictionary<string, string>();
    // code -> "0"/"1"/"2"; an unknown code answers "2"
    public static Dictionary<string, string> GiftCodes = new Dictionary<string, string>();
    // Billing answers unpaid unless a test sets this.
    public static bool PayAnswersPaid;
    // Every Java call made, as "Class.method(args)".
    public static List<string> Calls = new List<string>();

    public static void Reset()
    {
        Settings.Clear();
        Configs.Clear();
        Notices.Clear();
        GiftCodes.Clear();
        PayAnswersPaid = false;
        Calls.Clear();
    }

    internal static void Log(string javaClass, string method, params object[] args)
    {
        Calls.Add(javaClass + "." + method + "(" + string.Join(", ", args) + ")");
    }

    // A setting the host has not given throws, as a failing Java call would.
    internal static string Setting(string key)
    {
        string value;
        if (!Settings.TryGetValue(key, out value))
            throw new UnityEngine.AndroidJavaException("java.lang.NoSuchMethodError: no host setting " + key);
        return value;
    }

    // Replies reach a script by name, as UnitySendMessage does; a missing object drops them.
    internal static void SendMessage(string objectName, string method, string text)
    {
        UnityEngine.GameObject go = UnityEngine.GameObject.Find(objectName);
        if (go != null)
            go.SendMessage(method, text);
        else
            UnityEngine.Debug.Log("UnitySendMessage: no object " + objectName + " for " + method);
    }
}
