using UnityEngine;

public class BelteLor_ExitDlg : MonoBehaviour {

    System.Action cb;
    UINewDlg dlg = null;

    void Awake()
    {
        dlg = this.GetComponent<UINewDlg>();
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void setParam(System.Action param = null)
    {
        cb = param;
    }

    /// <summary>
    /// Takes the callback from the dialog parameter and pauses the game, and Hide resumes it.
    /// Without a parameter nothing is paused.
    /// </summary>
    void OnEnable()
    {

        if (dlg.mParam != null)
        {
            this.setParam(dlg.mParam.GetDel());
            Global.Instance.Pause();
        }
    }

    void Hide()
    {
        Destroy(this.gameObject);

        Global.Instance.Resume();
    }
    /// <summary>
    /// The callback, if any, runs only after the dialog is destroyed and the game resumed.
    /// </summary>
    public void handleOnOk()
    {
        Hide();
        if (cb != null) cb();
    }

    public void handleOnCancle()
    {
        ExitGame.isShow = false;
        Hide();
    }
}
