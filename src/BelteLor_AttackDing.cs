/*
 * Turns on a smoke effect once per enable, when any active object in objs has reached local y of
 * zero or below. Disabling hides the smoke again.
 */
using UnityEngine;

public class BelteLor_AttackDing : MonoBehaviour {

    private bool  playFX = false;
    [SerializeField]
    private GameObject[] objs;
    [SerializeField]
    private ParticleSystem smoke;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        // Rearms the check so the smoke can fire again after each re-enable.
        playFX = false;
    
    }
    void OnDisable()
    {
        smoke.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if (playFX == false)
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i].activeSelf == true)
                {
                    if (objs[i].transform.localPosition.y<= 0)
                    {
                        smoke.gameObject .SetActive(true);
                        playFX = true;
                    }
                }
            }
        }
    }
}
