/*
 * Fills one reward cell from a BaseItem. The icon comes from prop, role or pet data depending on
 * the item type, the count label reads "x" plus the amount, and the tip sprite is shown or hidden.
 */
using UnityEngine;

public class BelteLor_PackItem : MonoBehaviour {
	[SerializeField] private UISprite pop;
	[SerializeField] private UISprite icon;
	[SerializeField] private UILabel num;

	[SerializeField] private UISprite tip;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	

	public void OnShow( BaseItem itemInfo , bool showTip = false){
	
		switch(itemInfo.type){
			case ItemType.Prop:
				PropInfo tempPropInfo = PropManager.Instance.GetPropInfo(itemInfo.id);
				icon.spriteName = tempPropInfo.PropIconName;
				// Prop index 10001 gets a fixed 73x73 icon instead of the sprite's own size.
				if(tempPropInfo.PropIndex == 10001){
					icon.SetDimensions(73,73);
				}
				break;
			case ItemType.RoleData:
				// Role items are drawn with the whole cell scaled by 1.4.
				this.transform.localScale= Vector3.one * 1.4f ;
				RoleData roleData = RoleData.Create(itemInfo.id);
				
				
				icon.spriteName = roleData.picName;
				icon.MakePixelPerfect();
				
				break;
			case ItemType.Pet:
				PetInfo petInfo = PetManager.Instance.GetPetInfoIgnoreOwn(itemInfo.id,1);
				icon.spriteName = petInfo.IconName;
				icon.MakePixelPerfect();
				break;
		}
		// Item types not listed leave the icon as it was but still set the count.
		num.text = "x" + itemInfo.num;

		// Without a tip, the pop sprite is resized to 126x133. With a tip, its size is left
		// unchanged.
		if(showTip)
				tip.gameObject.SetActive(true);
		else {
			pop.SetDimensions(126, 133);
			tip.gameObject.SetActive(false);
		}
	}




}
