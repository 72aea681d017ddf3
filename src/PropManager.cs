/// <summary>
/// Prop info from cfg_prop, and the player's prop counts kept in PlayerData; gold is prop 1.
/// </summary>
public class PropManager
{
    public const int GOLD = 1;
    public const int JEWEL = 2;
    const string Key_Prop = "Prop_";

    private static PropManager sInstance;
    public static PropManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new PropManager();
            }
            return sInstance;
        }
    }

    public PropInfo GetPropInfo(int index)
    {
        return Global.Instance.setupMgr.configList.configProp.GetPropInfo(index);
    }

    public int GetPropNum(int index)
    {
        return PlayerData.GetInt(Key_Prop + index, 0);
    }

    public void AddProp(int index, int num)
    {
        PlayerData.SetInt(Key_Prop + index, GetPropNum(index) + num);
    }
}
