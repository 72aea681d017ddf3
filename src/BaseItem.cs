/// <summary>
/// An item and how many: a prop index, a role index or a pet index, by type.
/// </summary>
[System.Serializable]
public class BaseItem
{
    public ItemType type;
    public int id;
    public int num;

    public static BaseItem Create(ItemType type, int id, int num)
    {
        BaseItem ret = new BaseItem();
        ret.type = type;
        ret.id = id;
        ret.num = num;
        return ret;
    }
}
