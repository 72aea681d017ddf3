/*
 * Raises a lantern when the driver comes within triggerDis along z, or when test is set in the
 * inspector. The lantern is put back at height 4 and the Pull animation plays. A coroutine then
 * lifts it at upSpeed until it reaches lanternHeight and switches to Idle.
 */
using UnityEngine;
using System.Collections;

public class Lantern : MonoBehaviour {

    [SerializeField]
    private GameObject lanternObj;
    [SerializeField]
    private Animation anim;

    [SerializeField]
    private bool test;
    private bool trigger;
    [SerializeField]
    private float triggerDis = 20;
    [SerializeField]
    private float lanternHeight = 20;
    [SerializeField]
    private float upSpeed = 1f;
	// Use this for initialization
	void Start () {
        trigger = false;
	}

    // Update is called once per frame
    void Update()
    {
        if ((!trigger && SimDriving.Instance &&
             Mathf.Abs(SimDriving.Instance.PosZ - transform.position.z) < triggerDis)
            || test)
        {
            //初始化lanterm
            var tmpPos = lanternObj.transform.position;
            tmpPos.y = 4;
            lanternObj.transform.position = tmpPos;

            trigger = true;
            test = false;
            anim.Play("Pull");
            StartCoroutine(Trigger());
        }
    }

    IEnumerator Trigger()
    {
        // At the default speed of 1 unit per second, rising from 4 to 20 takes about 16 seconds.
        while (lanternObj.transform.position.y < lanternHeight)
        {
            var tmpPos = lanternObj.transform.position;
            tmpPos.y += Time.deltaTime * upSpeed;
            lanternObj.transform.position = tmpPos;
            yield return null;
        }
        anim.CrossFade("Idle");
        // Clearing trigger rearms Update, so a driver still in range restarts the rise from height
        // 4.
        trigger = false;
    }
    void OnDrawGizmos()
    {
        var tarPos = lanternObj.transform.position;
        tarPos.y = lanternHeight;
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(tarPos, 2);
    }
}
