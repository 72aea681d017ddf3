/*
 * Tracks which time of day, as an index into maps, is current, and applies its lightmaps and
 * environment. CheckGameTimeTrans raises SceneGen's transition flag each time the distance passes
 * the next multiple of Distance. ConvertToNextTime advances the index, saves it and applies it,
 * while ResetTime reloads the saved index. OnEnable loads the saved index and publishes the static
 * Instance, which OnDisable clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameTime : MonoBehaviour
{
    public static GameTime Instance = null;

    public List<GameTimeLightmap> maps;
    public int CurIndex;
    private int DefautlIndex = (int)GameTimeType.Night;

    public int nexTime = 1;//在300米时计时从0到1（Day - Dusk）
    public float Distance = 300;


    public enum GameTimeType:int
    {
        Day,
        Dusk,
        Night,
    }

    [Serializable]
    public class GameTimeLightmap
    {
        public GameTimeType type;
        public List<Texture2D> datas;
    }


    /// <summary>
    /// Maps index 0, 1 and 2 to 100000, 100001 and 100002; any other index falls back to 100000.
    /// </summary>
    public int GetTransRoadIndex()
    {
        if (CurIndex == 0)
        {
            return 100000;
        }
        else if (CurIndex  == 1)
        {
            return 100001;
        }
        else if (CurIndex  == 2)
        {
            return 100002;
        }

        return 100000;
    }

    public void CheckGameTimeTrans(float newDis)
    {
        // With Distance at 300, the flag is raised at 300, 600, 900 and so on. Each call advances
        // at most one threshold.
        if (newDis >= this.Distance * nexTime)
        {
            nexTime++;
            SceneGen.Instance.GameTimeTrans = true;
        }
    }

    public void ConvertToNextTime()
    {
        //飞行过程中 不进行地形转化
        if (SimDriving.Instance.IsFlying() == true)
        {
            return;
        }
        // Wraps around after the last entry, so with three maps the order is 0, 1, 2, 0.
        CurIndex++;
        if (CurIndex >= maps.Count)
        {
            CurIndex = 0;
        }

        PlayerData.SetInt("GameTime",CurIndex );
        PlayerData.CheckSave();
        List<Texture2D> datas = maps[CurIndex].datas;
        LightmapData[] lightmaps = new LightmapData[datas.Count];
        for (int i = 0; i < lightmaps.Length; i++)
        {
            LightmapData data = new LightmapData();
            data.lightmapFar = datas[i];
            lightmaps[i] = data;
        }

        LightmapSettings.lightmaps = lightmaps;
        // The environment id is the index plus two, so index 1 selects environment 3.
        EnvironmentSetting.Instance.SetEnvironment(CurIndex  + 2);
    }

    /// <summary>
    /// 回退时间
    /// </summary>
    public void ResetTime()
    {
        CurIndex = PlayerData.GetInt("GameTime", DefautlIndex);
        if (CurIndex >= maps.Count)
        {
            CurIndex = 0;
        }

        List<Texture2D> datas = maps[CurIndex].datas;
        LightmapData[] lightmaps = new LightmapData[datas.Count];
        for (int i = 0; i < lightmaps.Length; i++)
        {
            LightmapData data = new LightmapData();
            data.lightmapFar = datas[i];
            lightmaps[i] = data;
        }

        LightmapSettings.lightmaps = lightmaps;
        EnvironmentSetting.Instance.SetEnvironment(CurIndex + 2);
    }
    void OnEnable()
    {
        CurIndex = PlayerData.GetInt("GameTime", DefautlIndex);
        Instance = this;
    }
    void OnDisable()
    {
        Instance = null;
    }

}
