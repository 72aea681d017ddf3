using UnityEngine;

public class WormControl : MonoBehaviour {

    public float moveDis = 20f;
    public float moveSpeed = 10f;

    private float walkedDis = 0;
    private int dir = 1;

	// Use this for initialization
	void Start ()
	{
	    dir = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (!animation.isPlaying)
        {
            // When a clip ends, Idle is picked with 3-in-10 odds, otherwise Walk.
            if(Random.Range(0, 10) < 3)
            {
                animation.CrossFade("Idle");
            }
            else
            {
                animation.CrossFade("Walk");
            }
        }
        if (animation.IsPlaying("Walk"))
        {
            transform.localPosition += transform.localRotation * Vector3.forward  * moveSpeed * Time.deltaTime;
            // walkedDis counts the distance walked on this leg. After moveDis units it resets and the
            // worm turns 180°, so it paces between two points.
            walkedDis += moveSpeed * Time.deltaTime;
            if (walkedDis >= moveDis)
            {
                dir *= -1;
                walkedDis = 0;
                transform.Rotate(Vector3.up * 180,Space.Self);
            }
        }
	}

    /// <summary>
    /// Draws the remaining stretch of the current leg in the editor.
    /// </summary>
    void OnDrawGizmos()
    {
        var endP = transform.localRotation * Vector3.forward * (moveDis - walkedDis)  + transform.localPosition;
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.localPosition, endP);
    
    }
}
