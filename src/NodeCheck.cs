/// <summary>
/// PackNode.IsValidNode's answer for a node that may show.
/// </summary>
public static class NodeCheck
{
    public const int OK = 0;
}
