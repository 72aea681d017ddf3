/*
 * Keeps the most recently awakened instance in a static field, so trigger scripts can spawn its
 * smoke prefab under it through the static Show call.
 */
using UnityEngine;

public class BlackBoardEraser : MonoBehaviour {

    [SerializeField]
    private GameObject Smoke;
    private static BlackBoardEraser _instance;

    void Awake()
    {
        _instance = this;
    }
    public static void Show()
    {
        // Needs an awakened instance first. Each call adds a new copy at the parent's origin with
        // unit scale.
        GameObject go = GameObject.Instantiate(_instance.Smoke) as GameObject;
        go.transform.parent = _instance.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
