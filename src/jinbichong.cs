using UnityEngine;

/// <summary>
/// Instance is null until Awake, and the last one awakened replaces any earlier one.
/// </summary>
public class jinbichong : MonoBehaviour
{
    static jinbichong _instance;    //这个脚本上存储的对象

    public static jinbichong Instance   //这个脚本上对象的管理
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public GameObject goldBrick;    //金砖预制体
    public bool isChange;   //是否需要切换
    public float Timer = 30f;   //计时器：30秒


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down only in a stage with a current pet, setting isChange every 30 s. Nothing
        // here clears it.
        if (SceneManager.IsInStage)         //如果开始玩了
        {
            if (PetManager.Instance.CurPetIndex != 0)       //如果有当前宠物
            {
                Timer -= Time.deltaTime;        //计时器开始计时，不断减少

                if (Timer <= 0)     //如果计时器小于等于0了
                {
                    isChange = true;    //改动真
                    Timer = 30;     //重置30
                }
            }
        }
    }

    public Prop CloneGlodBrick(Transform t, Transform propMount)    //克隆金砖
    {
        GameObject go = Instantiate(goldBrick) as GameObject;   //新产生金砖放到变量中
        Prop prop = go.GetComponent<Prop>();                    //获取金砖上的道具组件

        // The parent is set first, so t's local position is applied relative to propMount.
        go.transform.parent = propMount.transform;              //设置金砖的父物体
        go.transform.localPosition = t.localPosition;           //金砖的位置

        return prop;
    }
}
