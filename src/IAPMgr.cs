/// <summary>
/// Looks up pay codes in the IAP table.
/// </summary>
public class IAPMgr
{
    private static IAPMgr sInstance;
    public static IAPMgr instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new IAPMgr();
            }
            return sInstance;
        }
    }

    public ConfigIAP.Item getItem(int payCode)
    {
        return Global.Instance.setupMgr.configList.configIAP.GetItem(payCode);
    }
}
