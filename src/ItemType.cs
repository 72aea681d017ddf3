/// <summary>
/// Kinds of item a pack, a shop row or an award gives; pack files name them.
/// </summary>
public enum ItemType
{
    Prop,
    RoleData,
    Pet
}

public static class ItemTypeTools
{
    public static bool isRoleData(ItemType type)
    {
        return type == ItemType.RoleData;
    }

    public static bool isProp(ItemType type)
    {
        return type == ItemType.Prop;
    }
}
