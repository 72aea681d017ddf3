/*
 * Animates a scene character whose Animator stays frozen until OnXiaoTouShow runs. OnXiaoTouShow
 * is a coroutine the caller must start: after a second it unfreezes the Animator and plays "kai"
 * while chaung is active in the hierarchy, else "tou2". Update(0) applies the chosen state at
 * once. The string-taking methods move props into the hand transform shou and hide them shortly
 * after.
 */
using UnityEngine;
using System.Collections;

public class Xiaotou : MonoBehaviour {
	private static Xiaotou _instance;
    [SerializeField]
    private GameObject ani;
    [SerializeField]
    private GameObject chaung;
    [SerializeField]
    private Transform shou;
    [SerializeField]
    private GameObject jiangbei;
    private float transTimer = 15;
	/// <summary>
	/// Awake sets _instance; before that Instance looks the scene component up (null without one).
	/// </summary>
	public static Xiaotou Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<Xiaotou>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}
	// Use this for initialization
	void Start () {
        ani.GetComponent<Animator>().speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // The trans flag is true for a single frame each time the countdown ends: first after 15
        // s, then every 10 s, at 15, 25, 35 s and so on.
        transTimer -= Time.deltaTime;
        if (transTimer <= 0)
        {
            ani.GetComponent<Animator>().SetBool("trans", true);
            transTimer = 10;
        }
        else
        {
            ani.GetComponent<Animator>().SetBool("trans", false);
        }
	}

    public IEnumerator OnXiaoTouShow()
    {
        yield return new WaitForSeconds(1f);
        if (chaung.activeInHierarchy)
        {
            ani.GetComponent<Animator>().speed = 1;
            ani.GetComponent<Animator>().Play("kai");
            ani.GetComponent<Animator>().Update(0.0f);
        }
        else
        {
            ani.GetComponent<Animator>().speed = 1;
            ani.GetComponent<Animator>().Play("tou2");
            ani.GetComponent<Animator>().Update(0.0f);
        }
    }
    public void OnXiaoTou(string s)
    {
        // The string argument is ignored. Setting parent keeps chaung's world pose; it is hidden
        // after 0.5 s unless it has been destroyed.
        chaung.transform.parent = shou.transform;
        StartCoroutine(OnChuang());
    }
    IEnumerator OnChuang()
    {
        yield return new WaitForSeconds(0.5f);
        if (chaung)
        {
            chaung.gameObject.SetActive(false);
        }
    }
    public void OnXiaoTouJiangbei(string s)
    {
        // Unlike chaung, jiangbei is snapped to shou's origin with zero rotation before it is
        // hidden after 1.2 s.
        jiangbei.transform.parent = shou.transform;
        jiangbei.transform.localPosition = Vector3.zero;
        jiangbei.transform.localRotation=Quaternion.Euler(Vector3.zero);
        StartCoroutine(OnJiangbei());
    }

    IEnumerator OnJiangbei()
    {
        yield return new WaitForSeconds(1.2f);
        if (jiangbei)
        {
            jiangbei.gameObject.SetActive(false);
        }
    }
}
