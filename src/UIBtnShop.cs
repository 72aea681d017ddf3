using UnityEngine;

public class UIBtnShop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Replaces the current window with the store, passing no parameter.
    /// </summary>
    public void HandOnShop()
    {
        UIWindowMount.ChangeWindow(UIWindowId.StoreWindow, null);
    }
}
