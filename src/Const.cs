/// <summary>
/// Separators shared by saved strings and host replies.
/// </summary>
public static class Const
{
    // PackRecord joins ids with it and splits on ",".
    public const string stringSplitSymble1 = ",";
    // The billing reply "paycode|result" that PayListener splits.
    public static readonly string[] stringSplitSymble4 = new string[] { "|" };
}
