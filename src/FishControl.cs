/*
 * Gives the fish a random facing, then alternates random Jump and Swam animations. It moves only
 * while swimming and turns back at the ends of its range.
 */
using UnityEngine;

public class FishControl : MonoBehaviour {

    [SerializeField]
    private float swamSpeed = 20;

    private int dir = 1;

	// Use this for initialization
	void Start ()
    {
        if(Random.Range(0f,2f)<1)
        {
            dir = 1;
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else 
        {
            dir = -1;
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
	}

    void Update () {
        if (!animation.isPlaying)
        {
            // Values 0 to 2 out of 0 to 9 pick Jump, so about 30% of new animations are jumps.
            if (Random.Range(0, 10) < 3)
            {
                animation.CrossFade("Jump");
            }
            else
            {
                animation.CrossFade("Swam");
            }
        }
        if (animation.IsPlaying("Swam"))
        {
            transform.localPosition += Vector3.forward * dir * swamSpeed * Time.deltaTime;

            // Turns back once local z goes past 80 on either side of the parent's origin.
            if (Mathf.Abs(transform.localPosition.z) > 80f)
            {
                dir *= -1;
                transform.Rotate(Vector3.up * 180, Space.Self);
            }
        }
	}
}
