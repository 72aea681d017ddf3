using UnityEngine;

public class BelteLor_UIProgress : MonoBehaviour {
	
	float _progressValue;
	[SerializeField] private UISprite[] progressArr;
	
	public float progressValue {
		set{
			_progressValue = value;
			for( int i = 0 ; i < progressArr.Length ; ++i){
				// Lit segments = Math.Round(value * count). 0.5 with 5 segments gives Round(2.5) =
				// 2 under banker's rounding. Segments past that are switched off.
				if( i < System.Math.Round( _progressValue * progressArr.Length ) ){
					progressArr[i].gameObject.SetActive(true);
				}
				else progressArr[i].gameObject.SetActive(false);
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
