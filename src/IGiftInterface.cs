using System.Collections;

/// <summary>
/// A free or pay gift of the gift lists (GiftConfig).
/// </summary>
public interface IGiftInterface
{
    string picture { get; }
    bool FreeButtom { get; }
    Hashtable ToHashTable();
}
