/*
 * Shows the "not enough jewels" revive dialog. OnShow reads a needed jewel count and a result
 * callback from the UINewDlg parameter, finds the matching in-app package, and shows its price and
 * jewel count. A countdown object is drained every frame by Update and further shortened by clicks
 * on eventListener. abandon, which is handed to that object, shows the close button that Init hid.
 * OK either revives through ReviveSystem or buys jewels and reports true to the callback, cancel
 * reports false, and close destroys the dialog and unmounts it.
 */
using UnityEngine;

public class BelteLor_LessJewelDlg : UIDisplayBase {

	[SerializeField] private UILabel needNum;
	[SerializeField] private UILabel buyNum;

	/// <summary>
	/// Set in OnShow. It is invoked with true after a successful jewel purchase and with false on
	/// cancel. It stays null if OnShow returned early.
	/// </summary>
	System.Action<bool> cb;
	LeftTimeObject mLeftTime = null;
	/// <summary>
	/// i1 is the starting countdown and the divisor for the fill sprite. i2 is the amount each
	/// qualifying click removes from it.
	/// </summary>
	Int_Int leftTimeConfig;
	[SerializeField] private UISprite leftTimeSprite;
	[SerializeField] private BoxCollider eventListener;
	/// <summary>
	/// Chooses whether single clicks or double clicks shorten the countdown. The other kind of
	/// click is ignored.
	/// </summary>
	[SerializeField] private bool isSingleClick;
	[SerializeField] private GameObject closeBtn;
	[SerializeField] private UILabel jewels;

	/// <summary>
	/// Needed jewel count from the parameter. It is used both to pick the in-app package shown and
	/// as the amount passed to BuyJewelByNum.
	/// </summary>
	private int mNeedNum;
	[SerializeField] private GameObject getBtn;
	[SerializeField] private GameObject buyBtn;

	// Use this for initialization
	protected override void Init () {
		// Any failure during setup is logged and destroys the dialog rather than leaving it
		// half-built.
		try{
			leftTimeConfig = SysConfig.Instance.IdMap_ReviveTime;
			mLeftTime = new LeftTimeObject(leftTimeConfig.i1,abandon);
			UIEventListener ul = UIEventListener.Get(eventListener.gameObject);
			ul.onClick += handleOnClick;
			ul.onDoubleClick += handleOnDoubleClick;
			
			// Stays hidden until abandon is called through the countdown object.
			closeBtn.SetActive(false);
		} catch( System.Exception e ){
			Debugger.LogError(e.Message);
			Destroy(gameObject);
		}
	}

    protected override void OnShow()
    {
		try{
			UINewDlg m =GetComponent<UINewDlg>();
			// Without a parameter of the expected tuple type, the method returns early, leaving
			// the labels and cb unset.
			if(m == null || m.mParam == null)	return;
            Tuple<int, System.Action<bool>> t = m.mParam.Getobject() as Tuple<int, System.Action<bool>>;
            if (t == null) return;

            mNeedNum = t.mVal1;
            cb = t.mVal2;
            // The label's format receives the package money as {0} and its jewel count as {1}. The
            // money is looked up in IAPMgr using the package's price value.
            PurchaseData p = ExpendMgr.instance.GetMatchedIap(AndroidUtil.Instance.getRevivePayList(), mNeedNum);
            float money = IAPMgr.instance.getItem(p.price.val).price;
            int jewelNum = p.item.num;
            needNum.text = string.Format(Localization.Get("LessJewel_Buy"),money,jewelNum);

            jewels.text = JewelMgr.Instance.jewel.ToString();      
			// Exactly one of the two buttons is active, chosen by IsGetButton.
			if(AndroidUtil.Instance.IsGetButton()){
				getBtn.SetActive(true);
				buyBtn.SetActive(false);
			}else{
				getBtn.SetActive(false);
				buyBtn.SetActive(true);
			}
			UMengAPI.Revive_LessJewel_Show();
		} catch( System.Exception e ){
			Debugger.LogError(e.Message);
			Destroy(gameObject);
		}
    }

    // 按下了确认按钮
    public void handleOnOK() {
		// Without quick pay, the revive goes through ReviveByMoney, and a failed revive shows
		// loading and ends the current stage as lost. The dialog closes at once without calling
		// cb, whatever the outcome.
		if (!AndroidUtil.Instance.IsQuickPay()) {
			 ReviveSystem.Instance.ReviveByMoney(delegate (bool b) {
				if(!b)		
					LoadingUIMgr.showLoading1(delegate() {
						StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(),false);
					}, true);
			});
			close();
			return;
		}
        try
        {
            string type = AndroidUtil.Instance.getPayType(1);
            // Only these three pay type strings are kept. Any other value is stored as "default".
            if (type == "WeChat" || type == "ChangeUI" ||  type == "default") Global.Instance.useWechatPay = type;
            else Global.Instance.useWechatPay = "default";
            Debug.Log(Global.Instance.useWechatPay);
            UMengAPI.Revive_LessJewel_Ok();
            // The result arrives in a callback. On failure nothing happens and the dialog stays
            // open. On success cb(true) runs before close.
            ExpendMgr.instance.BuyJewelByNum(mNeedNum, delegate(bool b){ 
                try{
                    if(b){
                        UMengAPI.Revive_LessJewel_OK_Success(ReviveSystem.Instance.GetPrice(), mNeedNum);
                        if (cb != null)
                        {
                            cb(true);
                        }
                        close();
                    }
                }catch(System.Exception e){
                    Debugger.LogError(e.Message);
                }
            });
        }
        catch (System.Exception e)
        {
            Debugger.LogError(e.Message);
        }
    }

	public void handleOnClick(GameObject go){
		if(isSingleClick){
			// Each single click removes i2 from the countdown only when single-click mode is on.
			mLeftTime.Decrease(leftTimeConfig.i2);
		}
	}

	public void handleOnDoubleClick(GameObject go){
		if(!isSingleClick){
			mLeftTime.Decrease(leftTimeConfig.i2);
		}
	}

    // 按下了取消按钮
    public void handleOnClose() {
        if (cb != null)
        {
            cb(false);
        }
        close();
    }



	/// <summary>
	/// RealTime.deltaTime is NGUI's unscaled frame time, so the countdown runs even when
	/// Time.timeScale is 0.
	/// </summary>
	void Update(){
		mLeftTime.Decrease(RealTime.deltaTime);
		// The fill is the remaining time as a fraction of the starting value i1.
		leftTimeSprite.fillAmount = mLeftTime.mLeftTime / leftTimeConfig.i1;
	}


	void abandon(){
		closeBtn.SetActive(true);
	}



	/// <summary>
	/// Destroy takes effect at the end of the frame, so the unmount below still runs. The dialog id
	/// unmounted depends on the MM plugin flag.
	/// </summary>
	void close(){
		Destroy(gameObject);
		if(PluginActive.Instance.MM)
			UIDlgMount.UnMount(UIDlgId.JewelLessDlgMM);
		else
        	UIDlgMount.UnMount(UIDlgId.JewelLessDlg);
	}
}
