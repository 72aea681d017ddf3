/*
 * Sends in-app payment orders to Java, keeps a pending callback per pay code and runs it when the
 * result comes back. The constructor makes sure the shared GameObject carries a PayListener, then
 * looks up the Java class and gets its instance, passing the name of that GameObject. Order
 * registers the callback before calling Java; OnOrderFinish is reached either from PayListener or
 * from Order's failure path, and it runs the callback and removes it. Most of the remaining
 * methods pass game-level calls on to the Java object.
 */
using UnityEngine;

public class PayUtil
{
    private static PayUtil sInstance;

    AndroidJavaClass J_class;
    AndroidJavaObject J_object;

    /// <summary>
    /// Callbacks are stored under their pay code until OnOrderFinish executes and removes them.
    /// </summary>
    EventDictionary<int, bool> OrderFinishFunc = EventDictionary<int, bool>.Create();

    public PayUtil()
    {
        GameObject obj = Global.FindSingInstance();
        PayListener listener = obj.GetComponent<PayListener>();
        if (listener == null)
        {
            listener = obj.AddComponent<PayListener>();
        }

        try
        {
            J_class = new AndroidJavaClass("com.util.PayUtil");
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }

        try
        {
            // If the class lookup failed, J_class is null and this call throws; the exception is
            // caught and J_object stays null, which the null-checking methods below handle.
            J_object = J_class.CallStatic<AndroidJavaObject>("Instance", new object[] { obj.name });
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    public static PayUtil Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new PayUtil();
                // The exit hook is registered only when the single instance is first created.
                Global.Instance.RetistOnApplicationQuit(sInstance.ExitGame);
            }
            return sInstance;
        }
    }

    public void Order(int paycode, System.Action<bool> payFinish)
    {
        // The callback is registered before the Java call, so a result from either path finds it.
        OrderFinishFunc.RegistEventSingle(paycode, payFinish);

        try
        {
            if (AndroidUtil.Instance.CustomOrder())
            {
                J_object.Call("Order", paycode.ToString());
            }
            else
            {
                AndroidTools.SDKControl.CallStatic("pay", paycode.ToString(), string.Empty);
            }
        }
        catch (System.Exception e)
        {
            Debugger.Log(e.Message);
            // A failed call is reported as result 1, so the caller's callback receives false.
            OnOrderFinish(paycode, 1);
        }
    }

    public void OnOrderFinish(int code, int result)
    {   
        LoadingUIMgr.HideLoading3();
        Global.Instance.Resume();
        // Only result 0 is passed to the callback as success.
        OrderFinishFunc.ExecuteAndRemove(code, result == 0);
        AvosCloud.Instance.payEvent(IAPMgr.instance.getItem(code).price);
        Debugger.Log("------- OnOrderFinish:"+result);
    }

    #region base function

    public PaySDK GetValidOperator()
    {
        PaySDK ret = PaySDK.NONE;
        try
        {
            // Ids 2 to 5 map to a payment SDK; any other id, or an exception, gives NONE.
            int id = J_object.Call<int>("GetDefaultID");
            switch (id)
            {
                case 2:
                    ret = PaySDK.YDMM;
                    break;
                case 3:
                    ret = PaySDK.YDJD;
                    break;
                case 4:
                    ret = PaySDK.Unicom_Blend;
                    break;
                case 5:
                    ret = PaySDK.Telcom_Blend;
                    break;
                default:
                    break;
            }
        }
        catch (System.Exception e)
        {
            ret = PaySDK.NONE;
            Debugger.Log(e.Message);
        }
        return ret;
    }

    public Umeng.GA.PaySource GetSource()
    {
        return Umeng.GA.PaySource.SMS;
    }

    public void ExitGame()
    {
        if (J_object != null)
        {
            J_object.Call("ExitGame");
        }
        else
        {
            // Without a Java object, the game quits through Unity directly.
            Application.Quit();
        }
    }

    public void SDKLogin()
    {
        if (J_object != null)
        {
            J_object.Call("SDKLogin");
        }
    }

    public bool exitGameUseChannel()
    {
        bool ret = false;
        try
        {
            // Only a return value of 1 counts as true; an exception gives false.
            ret = J_object.Call<int>("exitGameUseChannel") == 1 ? true : false;
        }
        catch (System.Exception e)
        {
            ret = false;
            Debugger.Log(e.Message);
        }
        return ret;
    }

    public void GamePause()
    {
        if (J_object != null)
        {
            J_object.Call("GamePause");
        }
    }

    public void MoreGame()
    {
        if (J_object != null)
        {
            J_object.Call("MoreGame");
        }
    }

    #endregion

}
