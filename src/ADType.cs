/// <summary>
/// The host's ad kinds, passed to it as their numbers (AndroidUtil); no kind is named here.
/// </summary>
public enum ADType
{
}
