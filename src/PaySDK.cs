/// <summary>
/// The pay SDK a build uses; NONE is the plain channel billing.
/// </summary>
public enum PaySDK
{
    NONE,
    YDMM,
    YDJD,
    Unicom_Blend,
    Telcom_Blend
}
