/// <summary>
/// The host's ad kinds, passed to it as their numbers (AndroidUtil).
/// </summary>
public enum ADType
{
    Banner,
    Interstitial
}
