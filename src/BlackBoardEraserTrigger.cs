using UnityEngine;

public class BlackBoardEraserTrigger : MonoBehaviour {

    [SerializeField]
    private Animation ani;
    /// <summary>
    /// Driver contact plays the eraser clip and spawns smoke at the scene's eraser.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == Layer.DRIVER)
        {
            ani.CrossFade("Take 001");
            BlackBoardEraser.Show();
        }

    }
   // Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
