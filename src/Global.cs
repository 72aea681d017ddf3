using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start, on the persistent object "Global": it loads the config tables, runs its
/// sub-modules (the gift system), sends EnterGame once the packs are loaded, and lets everything
/// go at the end.
/// </summary>
public class Global : MonoBehaviour
{
    const string Key_OldUser = "OldUser";

    private static Global s_instance;
    public static Global Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = FindSingInstance();
                s_instance = go.GetComponent<Global>();
                if (s_instance == null)
                    s_instance = go.AddComponent<Global>();
            }
            return s_instance;
        }
    }

    /// <summary>
    /// The persistent object "Global" (made if the host has not made it).
    /// </summary>
    public static GameObject FindSingInstance()
    {
        GameObject go = GameObject.Find("Global");
        if (go == null)
            go = new GameObject("Global");
        return go;
    }

    /// <summary>
    /// The cloud config (AvosCloud).
    /// </summary>
    public static GameConfig gameconfig;

    public SetupMgr setupMgr;
    public string useWechatPay = "default";

    private GiftSystem mGift;
    private List<ISubModule> mModules = new List<ISubModule>();
    private List<Action> mOnQuit = new List<Action>();
    private bool mEntered;
    private bool mPurged;

    void Awake()
    {
        s_instance = this;
        setupMgr = new SetupMgr();
        setupMgr.Load();
        PetManager.Instance.LoadPetStatus();
        // Plain packs.xml unless the host asks for the encrypted one.
        PlayerData.SetBool("GiftEncrypt", AndroidUtil.Instance.getEncrypt());
        mGift = GiftSystem.Instance;
        mGift.ShowUI = ShowPackNode;
        mModules.Add(mGift);
        foreach (ISubModule m in mModules)
            m.Init();
        if (GetComponent<ExitGame>() == null)
            gameObject.AddComponent<ExitGame>();
        // The share service the cloud config reply sets up (started before AvosCloud asks).
        gameObject.AddComponent<ShareSDKGlobal>();
        // The cloud config (share settings, notices) is asked for at the start.
        _ = AvosCloud.Instance;
    }

    void Start()
    {
        foreach (ISubModule m in mModules)
            m.Start();
    }

    void Update()
    {
        foreach (ISubModule m in mModules)
        {
            IUpdate u = m as IUpdate;
            if (u != null)
                u.Update();
        }
        // The gift system loads packs.xml asynchronously and is enabled when it has them.
        if (!mEntered && mGift.Enable)
        {
            mEntered = true;
            if (!PlayerData.GetBool(Key_OldUser, false))
            {
                PlayerData.SetBool(Key_OldUser, true);
                PlayerData.CheckSave();
                GameNodeMessage.Instance.BroadCast(GameNode.NewUser);
            }
            GameNodeMessage.Instance.BroadCast(GameNode.EnterGame);
        }
    }

    // GiftSystem.ShowUI: the pack node dialog shows the packs one by one, then onFinish runs.
    void ShowPackNode(List<PackNode.Elem> packs, Action onFinish)
    {
        UINewDlg dlg;
        UIDlgMount.ShowDlg(UIDlgId.NodePackDlg, Params.Factory.Create(Tuple.Create(packs, onFinish)), out dlg);
        if (dlg == null && onFinish != null)
            onFinish();
    }

    public void Pause()
    {
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        Time.timeScale = 1f;
    }

    public void RetistOnApplicationQuit(Action act)
    {
        mOnQuit.Add(act);
    }

    void OnApplicationQuit()
    {
        foreach (Action act in mOnQuit.ToArray())
            act();
        Purge();
    }

    void OnDestroy()
    {
        Purge();
    }

    void Purge()
    {
        if (mPurged)
            return;
        mPurged = true;
        var purges = new List<IPurge>();
        foreach (ISubModule m in mModules)
        {
            if (m is IPurge)
                purges.Add((IPurge)m);
        }
        purges.Add(GameNodeMessage.Instance);
        foreach (IPurge p in purges)
            p.PrePurge();
        foreach (IPurge p in purges)
            p.Purge();
        if (s_instance == this)
            s_instance = null;
    }
}
