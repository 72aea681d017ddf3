/*
 * Shows or hides the player's hat. For role index 3 it swaps the dengdeng renderer between its
 * plain and hat materials; other roles toggle the separate Hat object. The hat is hidden whenever
 * the component is enabled or disabled, so ShowHat must be called after enabling.
 */
using UnityEngine;
public class HatManager : MonoBehaviour
{
    [Header("帽子模型")]
    public GameObject Hat;
    [Header("灯灯材质")]
    public SkinnedMeshRenderer Dengdeng_render;
    [Header("灯灯贴图_原")]
    public Material Dengdeng_mat;
    [Header("灯灯贴图_替换")]
    public Material Dengdeng_mat_hat;

    private static HatManager _instance = null;
    public static HatManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<HatManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void ShowHat()
    {
        if (CurPlayerData.Instance.avatarData.roleIndex == 3)
        {
            Dengdeng_render.material = Dengdeng_mat_hat;
        }
        else
        {
            Hat.gameObject.SetActive(true);
        }
    }

    public void HideHat()
    {
        if (CurPlayerData.Instance.avatarData.roleIndex == 3)
        {
            // A missing renderer or hat reference is skipped here, so hiding does not need both to
            // be set.
            if (Dengdeng_render != null)
            {
                Dengdeng_render.material = Dengdeng_mat;
            }
        }
        else if (Hat != null)
        {
            Hat.gameObject.SetActive(false);
        } 
    }

    void OnEnable()
    {
        HideHat();
    }

    void OnDisable()
    {
        HideHat();
    }
}
