using UnityEngine;

/// <summary>
/// Shows the sky of the current environment (skies[id], filled by the host) or the boss sky.
/// Instance stays null until the host builds one (callers bool-test it).
/// </summary>
public class EnvironmentSetting : MonoBehaviour
{
    static EnvironmentSetting _instance;
    public static EnvironmentSetting Instance
    {
        get { return _instance; }
    }

    public GameObject[] skies = new GameObject[0];
    public GameObject bossSky;
    public int curEnvironment = -1;

    void Awake()
    {
        _instance = this;
    }

    public void SetEnvironment(int id)
    {
        curEnvironment = id;
        for (int i = 0; i < skies.Length; i++)
        {
            if (skies[i] != null) skies[i].SetActive(i == id);
        }
    }

    public void OnbossShowSky()
    {
        ShowBossSky(true);
    }

    public void OnbossShowSkyDestroy()
    {
        ShowBossSky(false);
    }

    void ShowBossSky(bool on)
    {
        if (bossSky != null) bossSky.SetActive(on);
        if (curEnvironment >= 0 && curEnvironment < skies.Length && skies[curEnvironment] != null)
            skies[curEnvironment].SetActive(!on);
    }
}
