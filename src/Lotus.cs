using UnityEngine;

public class Lotus : MonoBehaviour {

    [SerializeField]
    private Animation ani;
    
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only the driver's layer opens the lotus, and every entry replays Open.
    /// </summary>
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == Layer.DRIVER)
        {
            ani.Play("Open");
        }
    }
}
