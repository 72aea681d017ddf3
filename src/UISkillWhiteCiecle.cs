/*
 * Shows the background and effect sprites whenever enabled, and hides both once three seconds of
 * scaled frame time have passed. Re-enabling resets the timer and shows them again.
 */
using UnityEngine;

public class UISkillWhiteCiecle : MonoBehaviour {

    public GameObject spriteBG;
    public GameObject spriteEff;

    float Timer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Timer += Time.deltaTime;
        if (Timer >= 3)
        {
            spriteBG.gameObject.SetActive(false);
            spriteEff.gameObject.SetActive(false);
        }
	}

    void OnEnable()
    {
        spriteBG.gameObject.SetActive(true);
        spriteEff.gameObject.SetActive(true);
        Timer = 0;
    }
}
