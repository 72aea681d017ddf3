/*
 * Runs the revive prompt during a stage. SysConfig's IdMap_ReviveTime gives the countdown length
 * i1 and the click step i2, shown next to the jewel price of the next revive. The fill sprite
 * tracks the remaining share of i1 each frame. Clicks cut the time by i2, either single or double
 * clicks depending on isSingleClick. Abandoning destroys the panel and, behind a loading screen,
 * ends the current stage with false; a successful paid revive only destroys the panel.
 */
using UnityEngine;

public class ReviveContent : MonoBehaviour {
    [SerializeField]
    private BoxCollider eventListener;
    [SerializeField]
    private bool isSingleClick;
    [SerializeField]
    private UILabel curRevives;
    [SerializeField]
    private UILabel needNum;
    [SerializeField]
    private UILabel reviveTip;
    [SerializeField]
    private UISprite leftTimeSprite;

    private LeftTimeObject mLeftTime;
    private Int_Int leftTimeConfig;
    private int reviveCount;
    
    private bool _started = false;

	// Use this for initialization
	void Start () {
        _started = true;

        leftTimeConfig = SysConfig.Instance.IdMap_ReviveTime;

        // abandon is passed to LeftTimeObject as its callback, together with the full duration i1.
        mLeftTime = new LeftTimeObject(leftTimeConfig.i1, abandon);
        UIEventListener listen = UIEventListener.Get(eventListener.gameObject);
        listen.onClick += handleOnClick;
        listen.onDoubleClick += handleOnDoubleClick;
        
        Refresh();
	}
	
	// Update is called once per frame
	void Update () {
        // Leaving the stage removes the prompt before the countdown is touched.
        if (!SceneManager.IsInStage)
        {
            Destroy(gameObject);
            return;
        }
        mLeftTime.Decrease(RealTime.deltaTime);
        leftTimeSprite.fillAmount = mLeftTime.mLeftTime / leftTimeConfig.i1;
	}

    void abandon()
    {
        resume();
        LoadingUIMgr.showLoading1(new EventDelegate.Callback(() =>
        {
            StageManager.Instance.EndStage(SceneManager.Instance.GetCurrentStageID(), false);
        }), true);
    }

    void Refresh()
    {
        int reviveTimes = SceneManager.Instance.reviveTimes;
        int[] ReviveProp_Num = SysConfig.Instance.IdMap_ReviveProp_NumList;
        // The price is picked by reviveTimes and stays at the last entry once reviveTimes passes
        // the list. With 3 entries, reviveTimes 0, 1 and 2 pick entries 0, 1 and 2, and any value
        // from 3 up picks entry 2.
        int needJewel = reviveTimes >= ReviveProp_Num.Length? ReviveProp_Num[ReviveProp_Num.Length - 1]:ReviveProp_Num[reviveTimes];
        needNum.text = needJewel.ToString();
        curRevives.text = JewelMgr.Instance.jewel.ToString();
    }
    void resume()
    {
        OnHide();
    }

    void OnHide()
    {
        GameObject.Destroy(gameObject);
    }
    public void handleOnAbandon()
    {
        abandon();
    }

    public void HandOnRevive()
    {
        ReviveSystem.Instance.ReviveByMoney((b) =>
        {
            if (b){
                resume();
            }
        });
    }

    public void handleOnClick(GameObject go)
    {
        if (isSingleClick)
        {
            mLeftTime.Decrease(leftTimeConfig.i2);
        }
    }

    public void handleOnDoubleClick(GameObject go)
    {
        if (!isSingleClick)
        {
            mLeftTime.Decrease(leftTimeConfig.i2);
        }
    }
}
