/// <summary>
/// What a purchase is for, as ExpendMgr.Buy reports it.
/// </summary>
public static class UmengItem
{
    public const string Unlock = "Unlock";
    public const string Pack = "Pack";
}
