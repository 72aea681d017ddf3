/*
 * Runs a two-stage effect once the driver enters the trigger and the animator's start flag is set.
 * OnShowHuoxing spawns the huoxing prefab under huoxingPos and plays a sound. OnShowLihua hides
 * the animator object and spawns the lipao prefab under lipaoPos. isstart gates both spawns, so
 * they happen only after a trigger. lipaoV calls SetOnenable and SetOndisable to reset this state
 * as it is enabled and disabled.
 */
using UnityEngine;

public class lipaoController : MonoBehaviour {
    [SerializeField]
    private GameObject lipao;
    [SerializeField]
    private Transform lipaoPos;
    [SerializeField]
    private GameObject huoxing;
    [SerializeField]
    private Transform huoxingPos;
    [SerializeField]
    private Animator ani;
    private GameObject go;
    private bool isstart;
    // Use this for initialization
    void Start ()
    {
        ani.SetBool("start",false);
        go = null;

    }
    
    // Update is called once per frame
    void Update ()
    {

    }

    public void SetOnenable()
    {
        go = null;
        ani.gameObject.SetActive(true);
        ani.SetBool("start", false);
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            ani.SetBool("start",true);
            isstart = true;
        }
    }

    /// <summary>
    /// The string argument is not used.
    /// </summary>
    public void OnShowHuoxing(string s)
    {
        if (isstart == true)
        {
            this.go = GameObject.Instantiate(huoxing) as GameObject;
            go.transform.parent = huoxingPos;
            go.transform.localPosition = Vector3.zero;
            SoundMgr.Instance.playEffect(EffectMusic.LiPao);
        }
    }
    public void OnShowLihua(string s)
    {
        if (isstart == true)
        {
            ani.gameObject.SetActive(false);
            go = GameObject.Instantiate(lipao) as GameObject;
            go.transform.parent = lipaoPos;
            go.transform.localPosition = Vector3.zero;
        }
    }

    void OnDisable()
    {
        ani.SetBool("start", false);
        // go tracks only the most recent spawn, so this destroys at most one object.
        if (go)
        {
            GameObject.Destroy(go);
        }
        isstart = false;
    }

    public void SetOndisable()
    {
        go = null;
        ani.gameObject.SetActive(true);
        ani.SetBool("start", false);
        isstart = false;
    }

}
