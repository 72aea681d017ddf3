/*
 * Shows one shop row from a PurchaseData that SetParam supplies. The row is refreshed on enable
 * and after each purchase. OnShow fills the icon, name, struck-through old price and price, and
 * getPrice also greys the row and blocks buying when there is no price. BuyBtnHander calls
 * ShopPurchaseMgr.BuyProp. On success it shows the award list, whose close refreshes the row;
 * otherwise it refreshes at once. Subclasses override OnShow to add a description.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One purchasable row of the shop list. BelteLor_StoreContent stacks rows using height.
/// </summary>
public class BelteLor_ShopItem : MonoBehaviour {

	/// <summary>
	/// Null until SetParam runs. OnShow and the buy handler both return early while it is null.
	/// </summary>
	protected PurchaseData mParam;
	[SerializeField] protected UISprite priceIcon;
	[SerializeField] protected UILabel price;
	[SerializeField] protected UISprite propIcon;
	[SerializeField] protected UISprite propBg;
	[SerializeField] protected UILabel oldPrice;
	[SerializeField] protected UILabel propName;
	[SerializeField] private UIButton buyBtn;
	/// <summary>
	/// func(PurchaseData, award)
	/// </summary>
	public System.Action<PurchaseData, List<BaseItem>> OnPurcheseSuccess;
	/// <summary>
	/// Cleared for purchase index 100001, and nothing in this class sets it back, so that row never
	/// shows the award list.
	/// </summary>
	public bool showAward = true;

	/// <summary>
	/// Row height read by the list layout, 144 by default. Unity serializes public fields, so a
	/// prefab can override it.
	/// </summary>
	public float height = 144;

	/// <summary>
	/// Only getPrice changes this, and only to false, when the row has no price.
	/// </summary>
	bool buyEnable = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BuyBtnHander(){
		if(mParam == null)	return;

			ShopPurchaseMgr.Instance.BuyProp( mParam.purchaseIndex, delegate(bool result , List<BaseItem> lists){
				// The award dialog is shown only for a successful purchase with showAward still
				// true. Every other outcome refreshes the row immediately.
				if(mParam.purchaseIndex == 100001)	showAward = false;
				if (result && showAward) {
					UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>, System.Action>(lists, delegate() {
							OnShow();
						})));
				} else {
					OnShow();
				}
			},true);
	}

	public void SetParam(Params.Param param) {
		// An "as" cast, so a parameter of another type leaves mParam null and the row unfilled.
		mParam = param.Getobject() as PurchaseData;
		OnShow();
	}

	protected virtual void OnShow() {
		if(mParam == null)	return;

		propIcon.spriteName = mParam.Icon;
		propIcon.MakePixelPerfect();
		// getPrice must run before the collider line below, because it can clear buyEnable.
		price.text = getPrice();
		oldPrice.text = string.Format("[s]{0}[/s]",mParam.onsale);

		propName.text = mParam.Name;

        buyBtn.GetComponent<BoxCollider>().enabled = buyEnable;
		// Item ids 3005 to 3009 get the Jewel_Bg background.
		if(propBg != null && mParam.item.id >= 3005 && mParam.item.id <= 3009 ){
			propBg.spriteName = "Jewel_Bg";
		}

		// Any show type other than Normal hides the background sprite.
		if(propBg != null ){
			if( mParam.ShowType != PurchaseShowType.Normal )
				propBg.enabled = false;
		}
	}

	protected string getPrice(){
		//默认已购买
		string priceS = Localization.Get("IAP_LAB_HAS");
		// A null price means already bought. The label keeps the "IAP_LAB_HAS" text, the icon is
		// hidden, and the label and button are greyed.
		if (mParam.price == null)
		{
			priceIcon.enabled = false;
			price.transform.localPosition = Vector3.zero;
			buyEnable = false;
			price.gameObject.GetComponent<UILabel>().color = new Color32(116,113,83,255);
			buyBtn.gameObject.GetComponent<UISprite>().color = new Color32(183, 163, 123, 255);
			buyBtn.gameObject.GetComponent<UISprite>().spriteName = "Btn_buy_gray";
		}else{
			// A priced row shows its icon; the money branch below hides it again.
			priceIcon.enabled = true;

			// Money prices come from IAPMgr using val. Other types show val itself; for example,
			// Gold with val 500 shows "500" with a coin icon and the label shifted 20 units right.
			priceS = mParam.price.priceType == PriceType.Money ? IAPMgr.instance.getItem(mParam.price.val).price.ToString() : mParam.price.val.ToString();
		
			//金额在单位前面显示
			if (mParam.price.priceType == PriceType.Money)
			{
				priceS = string.Format(Localization.Get("RMB_Label"), priceS);
				priceIcon.enabled = false;
				price.transform.localPosition = Vector3.zero;
			}
			//设置单位图片
			else if (mParam.price.priceType == PriceType.Gold)
			{
				priceIcon.spriteName = "CoinIcon";
				price.transform.localPosition = Vector3.right * 20;
			}
			else
			{
				priceIcon.spriteName = "CoinIcon";
				price.transform.localPosition = Vector3.right * 20;
			}
		}
		return priceS;
		
	}

	/// <summary>
	/// Also runs before SetParam, when mParam is still null and the refresh returns early.
	/// </summary>
	public void OnEnable() {
		OnShow();
	}
}
