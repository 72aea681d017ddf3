/// <summary>
/// The game's settings from the cfg_sys table, named by their keys there.
/// </summary>
public class SysConfig
{
    private static SysConfig s_instance;
    public static SysConfig Instance
    {
        get
        {
            if (s_instance == null || s_instance.mConfig != Global.Instance.setupMgr.configList.configSys)
                s_instance = new SysConfig(Global.Instance.setupMgr.configList.configSys);
            return s_instance;
        }
    }

    private ConfigSys mConfig;

    /// <summary>i1: seconds of the revive countdown; i2: seconds a tap takes off.</summary>
    public Int_Int IdMap_ReviveTime;
    /// <summary>The stage whose pass lets the gift packs show.</summary>
    public int IdMap_EndlessStageIndex;
    /// <summary>Jewels a revive costs, by revives so far.</summary>
    public int[] IdMap_ReviveProp_NumList;

    private SysConfig(ConfigSys config)
    {
        mConfig = config;
        int[] time = SerializeTool.ParseToArr<int>(int.Parse, config.GetValue("IdMap_ReviveTime"), ",");
        IdMap_ReviveTime = new Int_Int(time[0], time[1]);
        IdMap_EndlessStageIndex = int.Parse(config.GetValue("IdMap_EndlessStageIndex"));
        IdMap_ReviveProp_NumList = SerializeTool.ParseToArr<int>(int.Parse, config.GetValue("IdMap_ReviveProp_NumList"), ",");
    }
}
