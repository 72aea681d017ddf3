/// <summary>
/// A part Global starts: Init when Global wakes, Start when it starts.
/// </summary>
public interface ISubModule
{
    void Init();
    void Start();
}
