/// <summary>
/// Lasting player flags (PersistentFlags, such as double gold forever), kept in PlayerData.
/// </summary>
public class PersisitentAttribute
{
    /// <summary>
    /// Keeps all flags as bits of one int under this key: HasPersistentAttr tests the flag's bit,
    /// and SetPersistentAttr ORs the bit in and saves at once.
    /// </summary>
    const string Key_Attr = "PersistentAttr";

    private static PersisitentAttribute s_instance;
    public static PersisitentAttribute Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new PersisitentAttribute();
            return s_instance;
        }
    }

    public bool HasPersistentAttr(PersistentFlags flag)
    {
        return (PlayerData.GetInt(Key_Attr, 0) & (int)flag) != 0;
    }

    public void SetPersistentAttr(PersistentFlags flag)
    {
        // The OR keeps the flags already set, so setting a flag twice changes nothing; for
        // example, stored 1 with flag 2 gives 3.
        PlayerData.SetInt(Key_Attr, PlayerData.GetInt(Key_Attr, 0) | (int)flag);
        PlayerData.CheckSave();
    }
}
