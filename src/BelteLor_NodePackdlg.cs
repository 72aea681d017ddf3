/*
 * Shows a list of gift packs one after another. Init, and any later parameter change, reads a
 * tuple holding the pack list and a finish action. OnShow starts at index 0. ShowGift resolves
 * each element to a PackItem, activates the sub-dialog registered for its PackType, and hands it a
 * close callback that advances to the next index. When the list runs out or a step fails, the
 * dialog destroys itself and runs the finish action.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serializable so the inspector can pair each PackType with the sub-dialog that displays it.
/// </summary>
[System.Serializable]
public class BelteLor_PackSubDlgPair{
	public PackType type;
	public BelteLor_SubPack dlg;
}

public class BelteLor_NodePackdlg : UIDisplayBase {
	[SerializeField] private BelteLor_PackSubDlgPair[] subPacks;
	List<PackNode.Elem> packs;

	System.Action mOnFinish;

	/// <summary>
	/// Hides every sub-dialog up front. Only the one whose ShowPack runs becomes visible.
	/// </summary>
	void Awake () {
		foreach (BelteLor_PackSubDlgPair item in subPacks) {
			item.dlg.gameObject.SetActive(false);
		}
	}
	
	protected override void Init(){
		UINewDlg owner = GetComponent<UINewDlg>();

		Params.Param param = owner.mParam;

		var val = param.Getobject() as Tuple<List<PackNode.Elem>,System.Action>;

		packs = val.mVal1;
		mOnFinish = val.mVal2;

		// A new parameter replaces the list and finish action. Calls already in the chain keep the
		// list they captured.
		owner.onParamChange += dlg_onParamChange;
	}

	protected override void OnShow ()
	{
		ShowGift(0,packs);
	}

	// 子礼包成功被关闭时
	void ShowGift(int index , List<PackNode.Elem> packs){
		// End case: with 3 packs the callbacks step through 0, 1, 2, and 3 ends the sequence. An
		// empty list closes at once.
		if( index >= packs.Count) {
			OnPackNodeClose();
			return;
		}

		PackItem pack = GetRealPack(packs[index]);
		if(pack == null){
			Debugger.LogError("error !!! get pack fail ! index : " + index );
			OnPackNodeClose();
			return;
		}

		BelteLor_SubPack dlg = GetSubPackDlg(pack.type);
		if(dlg != null)
			dlg.ShowPack(pack,delegate() {
				// ++index changes the captured local before recursing, so the next sub-dialog gets
				// the following pack.
				ShowGift(++index , packs);
			});
		else {
			Debugger.LogError("Can't find pack");
			OnPackNodeClose();
			return;
		}
	}

	PackItem GetRealPack(PackNode.Elem elem){
		// Normal elements are fetched directly by packId from the node's parent. Other elements
		// fetch a random pack and let GiftSystem pick the real pack from it.
		if( elem.type == PackNode.Type.Normal ){
			PackItem p = elem.node.parent.GetPackItem(elem.packId);
			if( p == null){
				Debugger.LogError("error !!! get pack fail ! index : " + elem.packId );
			}
			return p;
		}else{
			PackRandom p = elem.node.parent.GetRandomPack(elem.packId);
			return GiftSystem.Instance.GetRealPackFromRandom(p);
		}
	}

	BelteLor_SubPack GetSubPackDlg(PackType type) {
		BelteLor_SubPack subPack = null;
		// The first pair with a matching type wins. The method returns null when no pair matches.
		foreach (BelteLor_PackSubDlgPair item  in subPacks) {
			if( item.type == type){
				subPack = item.dlg;
				break;
			}
		}

		return subPack;
	}

	void dlg_onParamChange(Params.Param param)
	{
		var val = param.Getobject() as Tuple<List<PackNode.Elem>,System.Action>;
		
		packs = val.mVal1;
		mOnFinish = val.mVal2;
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the finish action still runs in this call.
	/// </summary>
	void OnPackNodeClose(){
		Destroy(gameObject);
		CommonFunctions.CallAction(mOnFinish);
	}


}
