using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the game's config tables when Global wakes.
/// </summary>
public class SetupMgr
{
    public ConfigList configList = new ConfigList();

    public void Load()
    {
        configList.Load();
    }
}

/// <summary>
/// The config tables, read from Configs/: a copy under persistentDataPath (a downloaded one) wins
/// over the shipped one under streamingAssetsPath. Tables are UTF-8, tab separated, the first line
/// the column names.
/// </summary>
public class ConfigList
{
    public ConfigPet configPet;
    public ReloadingConfig configReloading;
    public ConfigIAP configIAP;
    public ConfigPurchase configPurchase;
    public ConfigShop configShop;
    public ConfigRole configRole;
    public ConfigProp configProp;
    public ConfigSys configSys;

    public void Load()
    {
        configPet = Load<ConfigPet>("cfg_pet.txt");
        configReloading = Load<ReloadingConfig>("cfg_reloading.txt");
        configIAP = Load<ConfigIAP>("cfg_iap.txt");
        configPurchase = Load<ConfigPurchase>("cfg_purchase.txt");
        configShop = Load<ConfigShop>("cfg_shop.txt");
        configRole = Load<ConfigRole>("cfg_role.txt");
        configProp = Load<ConfigProp>("cfg_prop.txt");
        configSys = Load<ConfigSys>("cfg_sys.txt");
    }

    static T Load<T>(string file) where T : AbstractConfig
    {
        T config = ScriptableObject.CreateInstance<T>();
        config.resetData(ReadTable(file));
        return config;
    }

    public static List<List<string>> ReadTable(string file)
    {
        var rows = new List<List<string>>();
        string path = Path.Combine(Application.persistentDataPath, "Configs", file);
        if (!File.Exists(path))
            path = Path.Combine(Application.streamingAssetsPath, "Configs", file);
        if (!File.Exists(path))
        {
            Debugger.LogError("config table not found : " + file);
            return rows;
        }
        string[] lines = File.ReadAllLines(path);
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
                continue;
            rows.Add(new List<string>(lines[i].Split('\t')));
        }
        return rows;
    }
}
