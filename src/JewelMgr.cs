/// <summary>
/// The player's jewels, kept in PlayerData.
/// </summary>
public class JewelMgr
{
    const string Key_Jewel = "Jewel";

    private static JewelMgr sInstance;
    public static JewelMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new JewelMgr();
            }
            return sInstance;
        }
    }

    public int jewel
    {
        get
        {
            return PlayerData.GetInt(Key_Jewel, 0);
        }
    }

    public void AddJewel(int num)
    {
        PlayerData.SetInt(Key_Jewel, jewel + num);
    }

    /// <summary>
    /// Spends num jewels if there are enough; otherwise spends nothing and answers false.
    /// </summary>
    public bool SpendJewel(int num)
    {
        if (jewel < num)
        {
            return false;
        }
        PlayerData.SetInt(Key_Jewel, jewel - num);
        return true;
    }
}
