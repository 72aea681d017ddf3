/// <summary>
/// The player's rank after the last endless run, kept in PlayerData (0 before any).
/// </summary>
public class RankChangeSystem
{
    private static RankChangeSystem s_instance;
    public static RankChangeSystem Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new RankChangeSystem();
            return s_instance;
        }
    }

    public int LastRank
    {
        get { return PlayerData.GetInt("LastRank", 0); }
        set { PlayerData.SetInt("LastRank", value); }
    }
}
