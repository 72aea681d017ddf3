/// <summary>
/// What a build is made for: its version, its gift channel and its pay SDK.
/// </summary>
public class CompileConfig
{
    private static CompileConfig s_instance;
    public static CompileConfig Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new CompileConfig();
            return s_instance;
        }
    }

    public string bundleVersion = "1.0";
    public string customChannel = "Default";
    public PaySDK iapSDK = PaySDK.NONE;
}
