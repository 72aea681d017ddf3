using UnityEngine;

/// <summary>
/// Row for Shop_Store items. The description turns red for Normal show type.
/// </summary>
public class BelteLor_StoreShopContent : BelteLor_ShopItem {
	[SerializeField] protected UILabel desLabel;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	protected override void OnShow() {
		// The base returns early when mParam is null, so the null check here is still needed.
		base.OnShow();
		if (mParam != null) {
			desLabel.text = mParam.Desc;
			if( mParam.ShowType == PurchaseShowType.Normal )
				desLabel.color = Color.red;
		}
	}
}
