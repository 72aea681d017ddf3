/*
 * Runs the pack system as a lazily created singleton. On start, unless the build's payment SDK is
 * one of four excluded ones, it downloads and decodes the pack XML into a PackConfig and
 * subscribes to dynamic resource reloads. A successful load turns Enable on, which builds the
 * purchase record and registers game node callbacks; turning it off drops both. When a node fires,
 * its pack list is filtered by chance and passed to ShowUI. StartFighting is routed through the
 * one-by-one queue so later steps wait for the dialog. Purchases go through ExpendMgr, and
 * non-repeatable packs are recorded so HasRecord can report them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security;
using Mono.Xml;

/// <summary>
/// Gift system.
/// 礼包系统
/// </summary>
public class GiftSystem : ISubModule, IOneByOne, IPurge, IUpdate{

	/// <summary>
	/// Created on first access; PrePurge sets the field back to null, so the next access builds a
	/// fresh, unloaded instance.
	/// </summary>
	public static GiftSystem Instance{
		get{
			if(s_instance == null){
				s_instance = new GiftSystem();
			}
			return s_instance;
		}
	}
	
	/// <summary>
	/// filePath appears only in the load error message; the download itself uses fileName.
	/// </summary>
	public static readonly string filePath =  "Dynamic/packs.xml";//配置文件路径
	public static readonly string fileName = "packs.xml";
	
	private static GiftSystem s_instance;

	/// <summary>
	/// 显示礼包界面
	/// </summary>
	public Action<List<PackNode.Elem>,Action> ShowUI;
    
    /// <summary>
    /// Null until a load succeeds and again after Clear; CheckPackNode and ShowPackDlg treat null
    /// as nothing to show.
    /// </summary>
    private PackConfig mPackConfig;
    /// <summary>
    /// Exists only while enabled: the setter creates it when turning on and clears it when turning
    /// off.
    /// </summary>
    private PackRecord mRecord;

    private bool mEnable = false;
    /// <summary>
    /// The setter acts only on a real change, so setting the same value twice neither registers
    /// callbacks twice nor resets the record.
    /// </summary>
    public bool Enable{
        get{ return mEnable;}
        set{
            if(mEnable != value){
                mEnable = value;
                if(value){
                    if(mRecord == null){
                        mRecord = new PackRecord();
                        // Needs mPackConfig already set, which LoadConfig ensures by assigning it
                        // before setting Enable to true.
                        mRecord.ResetRecord(mPackConfig.GetChannelConfig(CompileConfig.Instance.customChannel).pack);
                    }
                    this.RegistNodeCB();
                }else{
                    mRecord = null;
                    this.RemoveNodeCB();
                }
            }
        }
    }
	
	public GiftSystem(){

	}
	
	#region 【启动、更新、关闭】
	void ISubModule.Init(){
	}
	
	void ISubModule.Start(){
        // Builds using any of these four payment SDKs never load the config, so the system stays
        // disabled there.
        if(CompileConfig.Instance.iapSDK == PaySDK.YDMM || 
		CompileConfig.Instance.iapSDK == PaySDK.YDJD ||
        CompileConfig.Instance.iapSDK == PaySDK.Unicom_Blend ||
        CompileConfig.Instance.iapSDK == PaySDK.Telcom_Blend){
			return;
		}
        this.LoadConfig();
		// Later successful resource updates reach handleOnDynamicUpdateFinish, which clears the
		// state and loads again.
		DynamicResources.OnFinish += handleOnDynamicUpdateFinish;
	}
	
	void IUpdate.Update(){
		
	}
	
	void IPurge.PrePurge(){
		// Unsubscribes before dropping the singleton, so this instance gets no more reload events
		// and, disabled, no more game nodes.
		DynamicResources.OnFinish -= handleOnDynamicUpdateFinish;
		Enable = false;
		s_instance = null;
	}
	
	void IPurge.Purge(){
	}
	
	#endregion

	/// <summary>
	/// 礼包系统
	/// 从服务器下载配置
	/// 解码
	/// </summary>
	public void LoadConfig(){
		
		try{
			// The result arrives in a callback; the outer try catches only errors thrown while
			// starting the load, and the inner one catches errors from decoding.
			DynamicResources.Load(fileName,(bool succ, WWW www)=>{
                    try{
				if(!succ || !string.IsNullOrEmpty(www.error)){
					Debugger.LogError("load file error : " + filePath);
					Enable = false;
					return;
				}
				
                // Assigned before Enable is set, because the setter reads the channel config; if
                // parsing throws, both the config and Enable stay as they were.
                this.mPackConfig = ParsePackConfig(www.bytes);
                Enable = true;
                    }catch(Exception e){
                        Debugger.LogError(e.Message);
                        Debugger.Log(e.StackTrace);
                    }
			});
		}catch(System.Exception e){
			Debugger.LogError(e.Message);
			return;
		}
	}

    public static PackConfig ParsePackConfig(byte[] inBytes, bool test = false)
    {
        SecurityParser parser2 = new SecurityParser();
        // Decoding is on unless the stored "GiftEncrypt" flag has been set to false.
        if (PlayerData.GetBool("GiftEncrypt", true))
        {
            var Container = TextReadAndWrite.Decode(inBytes);
            parser2.LoadXml(TextReadAndWrite.ConvertBytesToString(Container));
        }
        else
            parser2.LoadXml(TextReadAndWrite.ConvertBytesToString(inBytes));
        // PackParse.Parse returns null only for a null element; malformed attributes throw and end
        // in the LoadConfig catch.
        var Config = PackParse.Parse(parser2.ToXml());
        return Config;
    }

    public PackChannel GetChannelConfig(string channel){
        return this.mPackConfig.GetChannelConfig(channel);
    }

    /// <summary>
    /// 获取节点的礼包列表
    /// </summary>
    /// <returns>The node pack elem.</returns>
    /// <param name="node">Node.</param>
    public List<PackNode.Elem> GetNodePackElem(GameNode node){
		// Returns the node's full configured list, without the chance filter that IsValidNode
		// applies.
		return GetChannelConfig(CompileConfig.Instance.customChannel).GetPackNode(node).packList;
	}

    public PackItem GetRealPackFromRandom(PackRandom pack)
    {
        // The shared checker is passed to the random pack, which picks the concrete pack.
        return pack.GetRealPack(mChecker);
    }

    public bool CheckPack(PackItem item)
    {
        return true;
    }



    private NSGiftSystem.PackChecker mChecker = new NSGiftSystem.PackChecker();
    
    public override string ToString(){
        return PackToXml.ToXml(this.mPackConfig).ToString();
	}

    /// <summary>
    /// 显示自由包ui
    /// </summary>
    /// <param name="items">Items.</param>
    /// <param name="onFinish">On finish.</param>
    public void ShowFreePackDlg(List<BaseItem> items, Action onFinish=null, PackItem packItem = null)
    {
        // With no items the dialog is skipped and onFinish runs at once, so the caller's chain
        // still moves on.
        if(items == null){ if(onFinish!=null)onFinish(); return; }
        UINewDlg dlg = null;
        UIDlgMount.ShowDlg(UIDlgId.FreePackDlg, Params.Factory.Create(onFinish), out dlg);
		// If no dialog was produced, OnShow is skipped and onFinish is left to the dialog system.
		if(dlg != null){
			dlg.GetComponent<Beltelor_SubPackFree>().OnShow(items, packItem);
		}
    }

    /// <summary>
    /// 显示角色礼包ui
    /// </summary>
    /// <param name="items">Items.</param>
    /// <param name="onFinish">On finish.</param>
    public void ShowRolePackDlg(List<BaseItem> items, Action onFinish=null, PackItem packItem = null)
    {
        if(items == null){ if(onFinish!=null)onFinish(); return; }
        UINewDlg dlg = null;
        UIDlgMount.ShowDlg(UIDlgId.RolePackDlg, Params.Factory.Create(onFinish), out dlg);
		if(dlg != null){
			dlg.GetComponent<Beltelor_SubPackRole>().OnShow(items, packItem);
		}
    }

    /// <summary>
    /// 显示宠物礼包ui
    /// </summary>
    /// <param name="items">Items.</param>
    /// <param name="onFinish">On finish.</param>
    public void ShowPetPackDlg(List<BaseItem> items, Action onFinish=null, PackItem packItem = null)
    {
        if(items == null){ if(onFinish!=null)onFinish(); return; }
        UINewDlg dlg = null;
        UIDlgMount.ShowDlg(UIDlgId.PetPackDlg, Params.Factory.Create(onFinish), out dlg);
        if(dlg != null){
            dlg.GetComponent<Beltelor_SubPackPet>().OnShow(items, packItem);
        }
    }
    
    /// <summary>
    /// 显示限时礼包ui
    /// </summary>
    /// <param name="items">Items.</param>
    /// <param name="onFinish">On finish.</param>
    public void ShowTimePackDlg(List<BaseItem> items, Action onFinish=null, PackItem packItem = null)
    {
        if(items == null){ if(onFinish!=null)onFinish(); return; }
        UINewDlg dlg = null;
        UIDlgMount.ShowDlg(UIDlgId.TimePackDlg, Params.Factory.Create(onFinish), out dlg);
		if(dlg != null){
			dlg.GetComponent<Beltelor_SubPackTime>().OnShow(items, packItem);
		}
    }

    /// <summary>
    /// 获取要显示的包
    /// </summary>
    /// <param name="node">Node.</param>
    /// <param name="channel">Channel.</param>
    public bool CheckPackNode(GameNode node, string channel)
    {
        // Applies the same filter as ShowPackDlg, including a fresh random draw, so a true result
        // does not guarantee that a later ShowPackDlg shows anything.
        bool conform = true;
        if (this.mPackConfig == null)
        {
            conform = false;
            return conform;
        }
        

        PackNode packNode = this.mPackConfig.GetPackNode(channel, node);

        List<PackNode.Elem> packItems = IsValidNode(packNode);
        if(packItems == null || packItems.Count == 0){//检查节点礼包列表是否有内容
            conform = false;
        }

        return conform;
    }

    /// <summary>
    /// Either ShowUI receives onFinish, or onFinish is called here; the one-by-one chain relies on
    /// this to continue.
    /// </summary>
    public void ShowPackDlg(GameNode node, string channel, Action onFinish = null)
    {
        if(this.mPackConfig == null){
            CommonFunctions.CallAction(onFinish);
            return;
        }

        PackNode packNode = this.mPackConfig.GetPackNode(channel,node);
        
        List<PackNode.Elem> packItems = IsValidNode(packNode);
        if(packItems == null || packItems.Count == 0){//检查节点礼包列表是否有内容
			CommonFunctions.CallAction(onFinish);
            return;
        }
        CommonFunctions.CallAction(ShowUI, packItems, onFinish);
       
    }

    /// <summary>
    /// 购买礼包
    /// </summary>
    /// <param name="pack">Pack.</param>
    /// <param name="onResult">On result.</param>
    public void BuyPack(PackItem pack, Action<bool,List<BaseItem>> onResult){

        string useway = AndroidUtil.Instance.getPayType(0);
        Debug.Log(useway);
        // Any pay type other than these three values is stored as "default".
        if(useway == "default" || useway == "ChangeUI" || useway == "WeChat")
        {
            Global.Instance.useWechatPay = useway;
        }
        else
        {
            Global.Instance.useWechatPay = "default";
        }
        Debug.Log(Global.Instance.useWechatPay);
        List<BaseItem> items = null;
        // items stays null when the purchase fails, so onResult gets (false, null).
        ExpendMgr.instance.Buy(UmengItem.Pack,pack.price, (success)=>{
            if(success){
                items = CommonFunctions.DispatchAward(pack.items);
                // Relies on the system being enabled, since mRecord is null otherwise.
                if(!pack.repeat)
                    mRecord.Record(pack.id);
                UMengAPI.Pack_success(pack.name);
            }
            onResult(success, items);
        }, false, false);
	}

    /// <summary>
    /// 是否记录过购买
    /// </summary>
    /// <param name="pack"></param>
    /// <returns></returns>
    public bool HasRecord(IPackItem pack)
    {
        // Repeatable packs never count as recorded, whatever the record holds.
        return !pack.repeat && mRecord.HasRecord(pack.id);
    }

    /// <summary>
    /// 记录下礼包购买
    /// </summary>
    /// <param name="pack">Pack.</param>
    public void RecordGift(PackItem pack){
        if(pack == null)
            return;
        if (!pack.repeat)
            mRecord.Record(pack.id);
    }

    /// <summary>
    /// 根据记录，获得包的节点内具体位置
    /// </summary>
    /// <param name="packNode">Pack node.</param>
    /// <returns>The valid pack index.</returns>
    public int GetValidPackIndex(PackNode packNode, int index){
        // Scans from index onward and returns the first position the checker accepts (0 or any
        // value other than 1 and 2). A result of 1 skips the entry, and 2 stops the scan with -1.
        // For example, starting at 2 with results 1 then 0 for entries 2 and 3 returns 3; if entry
        // 2 gave 2, the result is -1.
        int order = -1;
        
        for(int i = index; i < packNode.packList.Count;i ++){
            PackNode.Elem elem = packNode[i];
			int ret = mChecker.CheckPack(elem);
			if(ret == 2){
				return -1;
			}else if(ret == 1){
				continue;
			}
			order = i;
			break;
		}
        
        return order;
	}

    /// <summary>
    /// Returns null when the node is missing, fails its own check, or is blocked by the
    /// endless-stage rule. Otherwise it returns the entries that win a random draw against their
    /// rate, which may be an empty list.
    /// </summary>
    private List<PackNode.Elem> IsValidNode(PackNode packNode)
    {
        if(packNode == null){
            Debugger.Log("node has no config : " + packNode);
            return null;
        }

        var ret = packNode.IsValidNode();
        if (ret!=NodeCheck.OK)
        {
            return null;
        }

        //最后礼包逻辑
        if (!StageManager.Instance.HasStagePassedTrainingSection(SysConfig.Instance.IdMap_EndlessStageIndex))
        {
            // Until the endless stage's training section is passed, EnterGame and StartFighting
            // show nothing.
            if (packNode.node == GameNode.EnterGame || packNode.node == GameNode.StartFighting)
            {
                Debugger.Log("not finish endless");
                return null;
            }
        }

        //检查限制条件
        List<PackNode.Elem> list = new List<PackNode.Elem>();
        for(int i = 0; i < packNode.packList.Count; i ++){
            PackNode.Elem elem = packNode[i];
            // Unity's integer Range excludes the upper bound, so rand is 1 to 99. A rate of 30
            // keeps the entry for 30 of those 99 values; a rate of 99 or more always keeps it; 0
            // or less never does.
            int rand = UnityEngine.Random.Range(1,100);
            if(rand <= elem.rate){
                list.Add(elem);
            }
        }

        return list;
    }

	/// <summary>
	/// 选择在哪里触发了礼包
	/// 注册GameNode里的回调
	/// </summary>
	private void RegistNodeCB(){
		// StartFighting uses the one-by-one queue and the other seven nodes use broadcasts;
		// RemoveNodeCB must mirror this list exactly.
		GameNodeMessage.Instance.RegistBroadCast(GameNode.NewUser,HandleOnGameNode);
		GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterGame,HandleOnGameNode);
		GameNodeMessage.Instance.RegistOneByOne(GameNode.StartFighting,this);
		GameNodeMessage.Instance.RegistBroadCast(GameNode.EndFighting,HandleOnGameNode);
		GameNodeMessage.Instance.RegistBroadCast(GameNode.EnterShop,HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.EndNewTrain, HandleOnGameNode);
        GameNodeMessage.Instance.RegistBroadCast(GameNode.ExitGame, HandleOnGameNode);
		GameNodeMessage.Instance.RegistBroadCast(GameNode.BackToMain,HandleOnGameNode);
    }

    private void RemoveNodeCB(){
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.NewUser,HandleOnGameNode);
		GameNodeMessage.Instance.RemoveBroadCast(GameNode.EnterGame,HandleOnGameNode);
        GameNodeMessage.Instance.RemoveOneByOne(GameNode.StartFighting,this);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EndFighting, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EnterShop, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.EndNewTrain, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.ExitGame, HandleOnGameNode);
        GameNodeMessage.Instance.RemoveBroadCast(GameNode.BackToMain, HandleOnGameNode);
    }

	/// <param name="node">节点</param>
	private void HandleOnGameNode(GameNode node){
        // Callbacks exist only while enabled, so this guard catches a call that arrives after
        // disabling.
        if(!Enable){
            Debugger.LogError("must sure the mEnable is true before regist GameNode");
            return;
        }
        // Same endless-stage rule as IsValidNode, extended here to NewUser.
        if(node == GameNode.EnterGame || node == GameNode.StartFighting || node == GameNode.NewUser){
			if(!StageManager.Instance.HasStagePassedTrainingSection(SysConfig.Instance.IdMap_EndlessStageIndex)){//未通过无尽(第一章后半段)前不弹礼包
				return;
			}
		}
		// The stored "ShowTrainGift" flag makes EndNewTrain show packs only the first time it
		// fires; the flag is set before showing.
		if(node == GameNode.EndNewTrain && PlayerData.GetBool("ShowTrainGift",false)) return;
        if (node == GameNode.EndNewTrain) PlayerData.SetBool("ShowTrainGift", true);
        ShowPackDlg(node, CompileConfig.Instance.customChannel);
	}

    /// <summary>
    /// A failed update keeps the current config and state.
    /// </summary>
    private void handleOnDynamicUpdateFinish(bool success)
    {
        if (success)
        {
            Clear();
            LoadConfig();
        }
    }

    private void Clear()
    {
        // Disabling removes the node callbacks; Enable becomes true again, registering them once,
        // only when the reload in LoadConfig succeeds.
        this.mPackConfig = null;
        this.mRecord = null;
        this.Enable = false;
    }
    
    
    #region IOneByOne Support
    /// <summary>
    /// Position of this handler in the StartFighting one-by-one queue.
    /// </summary>
    public int priority
    {
        get
        {
            return 9;
        }
    }
    
    //礼包执行：进入开始游戏节点时显示
    public void Execute(IteratorOneByOne it)
    {
        // it.CallNext runs when the dialog finishes, or at once when nothing is shown, so the
        // queue never stalls here.
        ShowPackDlg(GameNode.StartFighting,CompileConfig.Instance.customChannel, 
            ()=>{
            it.CallNext();
        });
    }
    #endregion
}
