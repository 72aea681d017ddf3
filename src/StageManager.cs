/// <summary>
/// Starts and ends stages and keeps which stages were passed (PlayerData "StagePassed_{id}").
/// Stage 0 is the training stage.
/// </summary>
public class StageManager
{
    public const int TrainingStageId = 0;
    const string PassKey = "StagePassed_";

    static StageManager _instance;
    public static StageManager Instance
    {
        get
        {
            if (_instance == null) _instance = new StageManager();
            return _instance;
        }
    }

    /// <summary>
    /// The stage is on at once; the role runs when the StartFighting chain (gift packs) has ended.
    /// </summary>
    public void StartStage(int stageId)
    {
        SceneManager.Instance.EnterStage(stageId);
        GameNodeMessage.Instance.RunOneByOne(GameNode.StartFighting, () =>
        {
            if (SimDriving.Instance) SimDriving.Instance.SetControllable(true);
        });
    }

    public void EndStage(int stageId, bool win)
    {
        SceneManager.IsInStage = false;
        if (SimDriving.Instance) SimDriving.Instance.SetControllable(false);
        if (win)
        {
            PlayerData.SetBool(PassKey + stageId, true);
            PlayerData.CheckSave();
        }
        GameNodeMessage.Instance.BroadCast(GameNode.EndFighting);
        if (stageId == TrainingStageId)
        {
            GameNodeMessage.Instance.BroadCast(GameNode.EndNewTrain);
        }
    }

    public bool HasStagePassedTrainingSection(int stageId)
    {
        return PlayerData.GetBool(PassKey + stageId, false);
    }
}
