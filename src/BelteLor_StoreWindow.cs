/*
 * Store window with two tabs, each a BelteLor_StoreContent cloned from the same template. Init
 * opens the prop tab. Each tab handler builds its content on first use, for Shop_Before or
 * Shop_Store, or reactivates it and lays it out again. The handler then hides the other tab and
 * disables the current tab's button so only the other one responds. Back switches to the Home
 * window and destroys this one.
 */
using UnityEngine;

public class BelteLor_StoreWindow : UIDisplayBase {

	/// <summary>
	/// Template cloned for both tabs. Each clone is created only once and kept in one of the two
	/// fields below.
	/// </summary>
	[SerializeField] private BelteLor_StoreContent beltelor_StoreContent;

	BelteLor_StoreContent propContent;
	BelteLor_StoreContent storeContent;

	[SerializeField]
	private GameObject propBtn;
	[SerializeField]
	private GameObject storeBtn;

    public AudioClip SoundClock;
	protected override void Init() {
		// The base Init runs first, then the prop tab is opened as the default.
		base.Init();
		PropBtnHander();
    }

    protected override void OnShow() {
		base.OnShow();
    }

    public void PropBtnHander(){
        if (SoundClock != null) SoundMgr.Instance.playEffect(SoundClock);
		if(propContent == null){
			propContent = CommonFunctions.CreateGO<BelteLor_StoreContent>( beltelor_StoreContent );
			CommonFunctions.ResetTransform(propContent.transform, transform);
			propContent.SetParam(ShopType.Shop_Before);
		}else{
			propContent.gameObject.SetActive(true);
			// Reopening only redoes the layout. The existing rows are kept rather than rebuilt.
			propContent.ResetPos();
		}

		if( storeContent != null )
			storeContent.gameObject.SetActive(false);

		// The null checks let either button field stay unassigned.
		if( storeBtn) storeBtn.GetComponent<UIButton>().enabled = true;
		if( propBtn) propBtn.GetComponent<UIButton>().enabled = false;
	}

	public void StoreBtnHander(){       
        if (SoundClock != null) SoundMgr.Instance.playEffect(SoundClock);
		if(storeContent == null){

            storeContent = CommonFunctions.CreateGO<BelteLor_StoreContent>(beltelor_StoreContent);
            CommonFunctions.ResetTransform(storeContent.transform, transform);

			storeContent.SetParam(ShopType.Shop_Store);
		}else{
			storeContent.gameObject.SetActive(true);
			storeContent.ResetPos();
		}

		if( propContent != null)
			propContent.gameObject.SetActive(false);

		if( storeBtn) storeBtn.GetComponent<UIButton>().enabled = false;
		if( propBtn) propBtn.GetComponent<UIButton>().enabled = true;
	}

    public void BackBtnHander() {
		// The window change is requested before Destroy, which takes effect at the end of the
		// frame.
		UIWindowMount.ChangeWindow(UIWindowId.Home,null);
        Destroy(this.gameObject);
    }
}
