/*
 * Base popup for one gift pack in a pack sequence. ShowPack stores the pack and a continuation,
 * and lets a subclass skip the pack through CheckPack, which runs the continuation at once. It
 * then fills the shared labels and the subclass extras, activates the popup and plays up to two
 * sounds in turn. Closing, declining or a failed buy hides the popup and runs the continuation. A
 * successful buy runs it only after the award list closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BelteLor_SubPack : MonoBehaviour {
	[SerializeField] protected UILabel title;
	[SerializeField] protected UILabel scaleInfo;
	[SerializeField] protected UILabel primeInfo;
	[SerializeField] protected UILabel btnLabel;
    [SerializeField] protected UILabel Timelabel;
	protected PackItem mPack;
	/// <summary>
	/// Continuation for the caller, run when this popup is finished with.
	/// </summary>
	protected System.Action mOnClose;

	[SerializeField] protected AudioClip ac;
	[SerializeField] protected AudioClip ac1;
	
	protected virtual bool CheckPack(){
		return true;
	}

	public virtual void ShowPack(PackItem pack , System.Action OnClose){
		mPack = pack;
		mOnClose = OnClose;
		
		// A rejected pack hides the popup and moves straight on, without filling any labels.
		if( ! CheckPack() ) {
			gameObject.SetActive(false);
			CommonFunctions.CallAction(mOnClose);
            Debug.Log("---ShowPack--");
			return;
		}
		
		InitBaseInfo();
		InitCustomInfo();
		
		gameObject.SetActive(true);
		// ac plays first. ac1 follows after ac's length in wall-clock seconds, or plays
		// immediately when there is no ac.
		if(ac)	{
			SoundMgr.Instance.playEffect(ac);
			StartCoroutine(DelayExecute(ac.length ,delegate() {
                    if (ac1) SoundMgr.Instance.playEffect(ac1);
				}));
		}
        else if (ac1)
        {
            SoundMgr.Instance.playEffect(ac1);
        }
	}
	
	protected virtual void InitBaseInfo(){
        // The time label is optional. It is hidden unless the pack ignores its due time.
        if (!mPack.ignoreDueTime && Timelabel)
        {
            Timelabel.gameObject.SetActive(false);
        }
        title.text = mPack.name;
        // The prime price label is optional.
        if (primeInfo != null)
            primeInfo.text = mPack.primePrice;
        btnLabel.text = mPack.btnLabel;
	}
	
	protected virtual void InitCustomInfo(){
	}
	
	public virtual void HandleOnClose(){
		try{
			// When IsSelectClose is on, closing asks for confirmation. Choosing yes goes to
			// buying; choosing no closes as usual.
			if(AndroidUtil.Instance.IsSelectClose( )){
				UIDlgMount.ShowDlg(UIDlgId.Select, Params.Factory.Create(Tuple.Create<string, System.Action<bool>>(Localization.Get("Pack_Close"),delegate(bool select) {
							if(select)
								handleOnBuy();
							else{
								gameObject.SetActive(false);
								CommonFunctions.CallAction(mOnClose);
							}
						})));
			}else{
				gameObject.SetActive(false);
				CommonFunctions.CallAction(mOnClose);
			}
		}catch(System.Exception e){
			// Any error falls back to a plain close so the sequence can continue.
			Debugger.LogError(e.Message);
			gameObject.SetActive(false);
			CommonFunctions.CallAction(mOnClose);
		}
	}
	
	public virtual void handleOnBuy(){
		try{
			
			// BuyPack reports through the callback, so the popup stays visible until it answers.
			GiftSystem.Instance.BuyPack(mPack,delegate(bool success , List<BaseItem> list) {
					if(success){
						gameObject.SetActive(false);
						UIDlgMount.ShowDlg(UIDlgId.AwardInfoListDlg, Params.Factory.Create(new Tuple<List<BaseItem>,System.Action>(list,delegate() {
									CommonFunctions.CallAction(mOnClose);
								}) ));
					}else{
						gameObject.SetActive(false);
						CommonFunctions.CallAction(mOnClose);
					}
				});
			
		}catch(System.Exception e){
			Debugger.LogError(e.Message);
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Waits on DateTime.Now, so Time.timeScale has no effect. It checks once per frame at end of
	/// frame, so the callback can run up to a frame late. With delayTime 0 it runs on the first
	/// step.
	/// </summary>
	public IEnumerator DelayExecute(float delayTime ,System.Action cb){
		System.DateTime startTime = System.DateTime.Now;
		float curTime = 0f;
		while(curTime < delayTime){
			curTime = (float)(System.DateTime.Now - startTime).TotalSeconds;
			yield return new WaitForEndOfFrame();
		}
		
		if(cb != null)	cb();
	}
}
