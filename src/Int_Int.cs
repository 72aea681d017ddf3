/// <summary>
/// A pair of ints (a random pack's id and weight, the revive time and tap step).
/// </summary>
[System.Serializable]
public class Int_Int
{
    public int i1;
    public int i2;

    public Int_Int(int i1, int i2)
    {
        this.i1 = i1;
        this.i2 = i2;
    }
}
