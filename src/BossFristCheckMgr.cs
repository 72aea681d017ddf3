/*
 * Plays the boss intro. ShowBossAnim takes control from the driver, swaps the dengdeng object for
 * BOSSStartShow, puts the camera in waiting mode and plays the boss camera animation and music. It
 * then starts a 5.2 second coroutine that restores everything. OnDisable does the same
 * restoration, so leaving mid-intro does not leave the driver locked or the camera waiting.
 * IsBossFristShow is a shared static flag that is reset here and read by DinDinlight to hide its
 * light.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BossFristCheckMgr : MonoBehaviour
{
    public static string Key_BossFristCheck = "Key_BossFristCheck";
    [SerializeField]
    [Header("灯灯")]
    private GameObject dengdeng;
    [SerializeField]
    [Header("BOSS出场动画")]
    private GameObject BOSSStartShow;
    public AudioClip ac_boss;
    private static BossFristCheckMgr _instance = null;
    /// <summary>
    /// Uses the instance set in Awake, or searches the scene if it is accessed before Awake has
    /// run.
    /// </summary>
    public static BossFristCheckMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BossFristCheckMgr>();
            }
            return _instance;
        }
    }
    //是否头一次显示
    private bool isfrist =true;
    public static bool IsBossFristShow = false;
    public bool IsFirstShow = false;
    private GameObject skyPlane;

    void Awake()
    {
        _instance = this;
    }
	// Use this for initialization
	void Start ()
	{
	    isfrist = true;
        dengdeng.gameObject.SetActive(true);
        BOSSStartShow.gameObject.SetActive(false);
	    IsBossFristShow = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
    public void ShowBossAnim()
    {
        SimDriving.Instance.SetControllable(false);
        dengdeng.gameObject.SetActive(false);
        BOSSStartShow.gameObject.SetActive(true);
        //显示boss场景
        CameraFollowCar.Instance.EnterWaitingMode();
        CameraAnim.Instance.playAnim(CameraAnim.AnimId.BossFristShow, null);
        SoundMgr.Instance.play(BgMusic.Boss);
        if (ac_boss)
        {
            SoundMgr.Instance.playEffect(ac_boss);
        }
        StartCoroutine(ShowFinish());

        // Flattens the exterior objects of the first three road clips to y = 0. This needs at
        // least three clips in the list, or the indexing throws.
        List<RoadClip> roadClips = SceneGen.Instance.GetRoadClips();
        Vector3 pos = roadClips[0].exteriorObj.transform.position;
        Vector3 pos2 = roadClips[1].exteriorObj.transform.position;
        Vector3 pos3 = roadClips[2].exteriorObj.transform.position;
        pos.y = 0;
        pos2.y = 0;
        pos3.y = 0;

        roadClips[0].exteriorObj.transform.position = pos;
        roadClips[1].exteriorObj.transform.position = pos2;
        roadClips[2].exteriorObj.transform.position = pos3;

        // The sky change runs only on the first intro after Start. Later calls skip it, but
        // ShowFinish still calls the sky teardown each time.
        if (isfrist)
        {
            EnvironmentSetting.Instance.OnbossShowSky();
            isfrist = false;
        }

    }

    IEnumerator ShowFinish()
    {
        // Restoration runs 5.2 seconds after ShowBossAnim, measured in scaled game time.
        yield return new WaitForSeconds(5.2f);
        dengdeng.gameObject.SetActive(true);
        BOSSStartShow.gameObject.SetActive(false);
        IsBossFristShow = false;
        CameraFollowCar.Instance.EnterNormalFollowMode();
        SimDriving.Instance.SetControllable(true);

        if (EnvironmentSetting.Instance)
        {
            EnvironmentSetting.Instance.OnbossShowSkyDestroy();
        }
    }

    void OnDisable()
    {
        dengdeng.gameObject.SetActive(true);
        BOSSStartShow.gameObject.SetActive(false);
        IsBossFristShow = false;
        CameraFollowCar.Instance.EnterNormalFollowMode();
        if (SimDriving.Instance)
        {
            SimDriving.Instance.SetControllable(true);
        }
        if (EnvironmentSetting.Instance)
        {
            EnvironmentSetting.Instance.OnbossShowSkyDestroy();
        }
    }
}
