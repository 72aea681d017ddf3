using UnityEngine;

/// <summary>
/// The boss. Accelerator_boss arms IsBeforeAccelerate; made on first use when the scene has none.
/// </summary>
public class Boss : MonoBehaviour
{
    static Boss _instance;
    public static Boss Instance
    {
        get
        {
            if (_instance == null) _instance = new GameObject("Boss").AddComponent<Boss>();
            return _instance;
        }
    }

    public bool IsBeforeAccelerate;

    void Awake()
    {
        _instance = this;
    }
}
