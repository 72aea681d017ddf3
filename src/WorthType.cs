/// <summary>
/// What a worth is counted in; the names are also the keys of worth JSON.
/// </summary>
public enum WorthType
{
    Gold,
    Jewel
}
