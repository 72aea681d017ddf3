using System;

/// <summary>
/// The current stage: whether one is on, its id, revives so far and the gold picked up in it.
/// </summary>
public class SceneManager
{
    static SceneManager _instance;
    public static SceneManager Instance
    {
        get
        {
            if (_instance == null) _instance = new SceneManager();
            return _instance;
        }
    }

    public static bool IsInStage;
    public int reviveTimes;
    public int stageGold;
    int curStageId;

    /// <summary>Raised with the stage's gold after each pick-up.</summary>
    public event Action<int> OnGoldChange;

    public int GetCurrentStageID()
    {
        return curStageId;
    }

    public void EnterStage(int stageId)
    {
        curStageId = stageId;
        reviveTimes = 0;
        stageGold = 0;
        IsInStage = true;
    }

    /// <summary>Gold goes to the stage's count and to the player's gold (prop 1).</summary>
    public void AddGoldCoinWithEvent(int n)
    {
        stageGold += n;
        PropManager.Instance.AddProp(PropManager.GOLD, n);
        if (OnGoldChange != null) OnGoldChange(stageGold);
    }
}
