/*
 * Builds a scrolling list for one ShopType. OnShow clones a prop-row or shop-row template for each
 * ShopItem from ShopPurchaseMgr, parents it under the scroll view and passes it its PurchaseData.
 * ResetPos stacks the rows top-down by each row's height plus padding. It also records
 * ContentHeight, the distance the content overflows the view. The up and down buttons spring the
 * scroll view by 30 units within 0 and ContentHeight.
 */
using UnityEngine;
using System.Collections.Generic;

public class BelteLor_StoreContent : MonoBehaviour {
	[SerializeField] private BelteLor_StorePropContent propPrefab;
	[SerializeField] private BelteLor_StoreShopContent shopPrefab;
	[SerializeField] private UIScrollView scrollView;
	[SerializeField] private GameObject center;
	/// <summary>
	/// Rows in creation order. ResetPos lays them out in this order, and OnShow only appends to it.
	/// </summary>
	List<Transform> listItem;
	ShopType mShopType;

	/// <summary>
	/// Exposes the depth of the scroll view's panel.
	/// </summary>
	public int Depth {
		get {
			return scrollView.panel.depth;
		}
		set {
			scrollView.panel.depth = value;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetParam(ShopType type) {
		Debugger.Log(type);
		mShopType = type;
		OnShow();
	}

	void OnShow() {
		if (listItem == null) {
			listItem = new List<Transform>();
		}

		List<ShopItem> list = ShopPurchaseMgr.Instance.getShopItms(mShopType);
		Debugger.Log(list.Count + ", " + mShopType);

		foreach (ShopItem elem in list) {
            // Other ShopType values create no rows.
            if (mShopType == ShopType.Shop_Before)
            {
                BelteLor_StorePropContent propItem = CommonFunctions.CreateGO<BelteLor_StorePropContent>(propPrefab);
                CommonFunctions.ResetTransform(propItem.transform, scrollView.transform);
                listItem.Add(propItem.transform);

                propItem.SetParam( Params.Factory.Create( ShopPurchaseMgr.Instance.getPurchData( elem.purchaseId )));
            }
            else if (mShopType == ShopType.Shop_Store)
            {
                BelteLor_StoreShopContent shopItem = CommonFunctions.CreateGO<BelteLor_StoreShopContent>(shopPrefab);
                CommonFunctions.ResetTransform(shopItem.transform, scrollView.transform);
                listItem.Add(shopItem.transform);

                shopItem.SetParam(Params.Factory.Create(ShopPurchaseMgr.Instance.getPurchData(elem.purchaseId)));
            }
		}
		ResetPos();
		
		// The templates are hidden once rows have been cloned from them.
		propPrefab.gameObject.SetActive(false);
		shopPrefab.gameObject.SetActive(false);

        // Inside the store dialog clone, the center object is hidden.
        if (transform.parent.name == "UIStoreDlg(Clone)")
        {
            center.SetActive(false);
        }
	}

	float ContentHeight;
	public void ResetPos() {
		ContentHeight = 0;

		UIPanel panel = scrollView.GetComponent<UIPanel>();
		// Clearing the clip offset here and the scroll position below makes the layout start from
		// the unscrolled state.
		panel.clipOffset = Vector2.zero;

		float Padding = 20; //20 : between padding

		// rowTop starts at the top edge of the visible region.
		float rowTop = panel.GetViewSize().y / 2 + panel.finalClipRegion.y;

		foreach (Transform item in listItem) {
			// Example: view height 400, clip y 0, two rows of height 144. The first centre is
			// 200-72=128 and the next top is 128-72-20=36. The second centre is 36-72=-36.
			rowTop -= item.GetComponent<BelteLor_ShopItem>().height / 2;
			item.localPosition = Vector3.up * (rowTop);

			rowTop -= item.GetComponent<BelteLor_ShopItem>().height / 2 + Padding;
			ContentHeight += item.GetComponent<BelteLor_ShopItem>().height + Padding;
		}

		scrollView.transform.localPosition = Vector3.zero;
		// Continuing the example: 2*(144+20)=328 minus 20+400 gives -92. That is negative, so the
		// rows fit and scrolling up is capped at 0.
		ContentHeight -= Padding + panel.GetViewSize().y; 

	}

	public void UpBtnHander(){
		// Each press moves 30 units, capped at ContentHeight (0 when the rows fit) going up and at
		// 0 going down.
		Vector3 targetPos = scrollView.transform.localPosition + Vector3.up * 30;
		if(targetPos.y >= ContentHeight )	targetPos.y = Mathf.Max(ContentHeight, 0);
		
		SpringPanel.Begin(scrollView.gameObject,targetPos ,10);
	}
	
	public void DownBtnHander(){
		Vector3 targetPos = scrollView.transform.localPosition + Vector3.down * 30;
		// The unscrolled position, 0, is the floor for moving down.
		if(targetPos.y <= 0 )	targetPos.y = 0 ;
		
		SpringPanel.Begin(scrollView.gameObject,targetPos ,10);
	}
}
