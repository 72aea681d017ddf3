/*
 * Each frame, shows the light only while the driver is in a cave or GameTime's road index is
 * 100002, and hides it during the boss intro.
 */
using UnityEngine;

public class DinDinlight : MonoBehaviour {
	[SerializeField]
	private GameObject light;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (SimDriving.Instance.InCave == true || GameTime.Instance.GetTransRoadIndex() == 100002)
	    {
	        light.gameObject.SetActive(true);

	        if (BossFristCheckMgr.Instance && BossFristCheckMgr.IsBossFristShow)
	        {
	            light.gameObject.SetActive(false);
	        }

	    }
        else
        {
            light.gameObject.SetActive(false);
        }
	}
}
