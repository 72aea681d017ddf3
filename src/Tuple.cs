/// <summary>
/// The game's own pair, a class so that dialog params can be read back with "as".
/// </summary>
public class Tuple<T1, T2>
{
    public T1 mVal1;
    public T2 mVal2;

    public Tuple(T1 val1, T2 val2)
    {
        mVal1 = val1;
        mVal2 = val2;
    }
}

public static class Tuple
{
    public static Tuple<T1, T2> Create<T1, T2>(T1 val1, T2 val2)
    {
        return new Tuple<T1, T2>(val1, val2);
    }
}
