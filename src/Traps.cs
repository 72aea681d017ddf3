using UnityEngine;

public class Traps : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	    // Plays the imported clip at half speed, which doubles its length.
	    animation["Take 001"].speed = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
