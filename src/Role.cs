/// <summary>
/// A playable role; its kind is named by Type.
/// </summary>
public class Role
{
    public enum Type
    {
    }
}
