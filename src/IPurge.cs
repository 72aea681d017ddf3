/// <summary>
/// A part Global lets go at the end: PrePurge first, then Purge.
/// </summary>
public interface IPurge
{
    void PrePurge();
    void Purge();
}
