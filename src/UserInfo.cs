/// <summary>
/// The player's profile, kept in PlayerData.
/// </summary>
public static class UserInfo
{
    public static string AvatarName
    {
        get { return PlayerData.GetString("AvatarName", string.Empty); }
        set { PlayerData.SetString("AvatarName", value); }
    }
}
