using UnityEngine;

public class lipaoTangguo : MonoBehaviour
{
    private bool iseat;
	// Use this for initialization
	void Start ()
	{
	    iseat = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Each candy grants 1 gold when disabled, then removes this component from the object.
    /// </summary>
    void OnDisable()
    {
        SceneManager.Instance.AddGoldCoinWithEvent(1);
        if(this.gameObject.transform.GetComponent("lipaoTangguo"))
            Destroy(this.gameObject.transform.GetComponent("lipaoTangguo"));
    }
}
