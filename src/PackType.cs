/// <summary>
/// A pack's kind, by name in packs.xml; the pack node dialog picks the sub dialog by it.
/// </summary>
public enum PackType
{
    Free,
    Prop,
    Role,
    Purchase,
    DoubleGold,
    RoleSingle,
    Pet,
    Time
}
