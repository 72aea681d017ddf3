/// <summary>
/// A member of a node's one-by-one chain; Execute must end with it.CallNext().
/// </summary>
public interface IOneByOne
{
    int priority { get; }
    void Execute(IteratorOneByOne it);
}
