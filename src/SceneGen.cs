using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the road clips and places dropped items. Each frame of a run it hands the distance to
/// GameTime and moves to the next time when GameTime flags a transition.
/// </summary>
public class SceneGen : MonoBehaviour
{
    static SceneGen _instance;
    public static SceneGen Instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject("SceneGen").AddComponent<SceneGen>();
            return _instance;
        }
    }

    public List<RoadClip> roadClips = new List<RoadClip>();
    public GameObject lipaoTangguo;     // candy prefab; else Resources "lipaoTangguo"
    public float dropSpread = 1.5f;     // x/z scatter of a dropped candy
    public bool GameTimeTrans;

    // Dropped candies still lying on the road; the role picks one up when it passes it.
    List<GameObject> dropped = new List<GameObject>();

    void Awake()
    {
        _instance = this;
    }

    public List<RoadClip> GetRoadClips()
    {
        return roadClips;
    }

    /// <summary>Places count candies at pos, scattered around it when scatter is set.</summary>
    public void PlaceDroppingItemLipao(Vector3 pos, int count, bool scatter)
    {
        if (lipaoTangguo == null) lipaoTangguo = Resources.Load("lipaoTangguo") as GameObject;
        for (int i = 0; i < count; i++)
        {
            Vector3 p = pos;
            if (scatter)
            {
                p.x += Random.Range(-dropSpread, dropSpread);
                p.z += Random.Range(-dropSpread, dropSpread);
            }
            GameObject go = Instantiate(lipaoTangguo) as GameObject;
            go.transform.position = p;
            dropped.Add(go);
        }
    }

    void Update()
    {
        dropped.RemoveAll(go => go == null);
        if (!SceneManager.IsInStage || !SimDriving.Instance) return;

        float z = SimDriving.Instance.PosZ;
        foreach (GameObject go in dropped)
        {
            if (go.transform.position.z <= z) Destroy(go);
        }

        if (GameTime.Instance == null) return;
        GameTime.Instance.CheckGameTimeTrans(z);
        if (GameTimeTrans)
        {
            GameTimeTrans = false;
            GameTime.Instance.ConvertToNextTime();
        }
    }
}
