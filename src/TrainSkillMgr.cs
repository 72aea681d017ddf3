/*
 * Replays the "TrainSkill" label animation each time the object is enabled and reveals the finger
 * hint half a second later. Start repeats the same steps on first activation.
 */
using UnityEngine;
using System.Collections;

public class TrainSkillMgr : MonoBehaviour {
    [SerializeField]
    private GameObject skillLable;
    [SerializeField]
    private GameObject skillFinger;
	// Use this for initialization
	void Start () {
        skillFinger.SetActive(false);
        skillLable.GetComponent<Animator>().Play("TrainSkill");
        StartCoroutine(ShowFinger());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        skillFinger.SetActive(false);
        skillLable.GetComponent<Animator>().Play("TrainSkill");
        StartCoroutine(ShowFinger());
    }

    IEnumerator ShowFinger()
    {
        yield return new WaitForSeconds(0.5f);
        skillFinger.gameObject.SetActive(true);
    }
}
