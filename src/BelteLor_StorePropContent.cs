using UnityEngine;

/// <summary>
/// Row for Shop_Before items that also shows the item description.
/// </summary>
public class BelteLor_StorePropContent : BelteLor_ShopItem {

	[SerializeField] private UILabel propExplain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	protected override void OnShow() {
		if(mParam == null)
			return;
		base.OnShow();

		propExplain.text = mParam.Desc;
	}
}
