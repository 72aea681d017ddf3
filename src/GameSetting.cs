/// <summary>
/// The music and effect switches, kept in PlayerData (on by default).
/// </summary>
public class GameSetting
{
    const string Key_Back = "isBackOn";
    const string Key_Eff = "isEffOn";

    private static GameSetting s_instance;
    public static GameSetting Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new GameSetting();
            return s_instance;
        }
    }

    public bool isBackOn
    {
        // A key that was never set reads as true, so both switches start on.
        get { return PlayerData.GetBool(Key_Back, true); }
    }

    public bool isEffOn
    {
        get { return PlayerData.GetBool(Key_Eff, true); }
    }

    public void ToggleBackSound()
    {
        // Writes the opposite of the current reading, then saves at once so the new state persists
        // without a later save.
        PlayerData.SetBool(Key_Back, !isBackOn);
        PlayerData.CheckSave();
    }

    public void ToggleEffSound()
    {
        // Same flip and save as ToggleBackSound, for the effects switch.
        PlayerData.SetBool(Key_Eff, !isEffOn);
        PlayerData.CheckSave();
    }
}
