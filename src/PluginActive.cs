/// <summary>
/// Which pay plug-ins the build has.
/// </summary>
public class PluginActive
{
    private static PluginActive s_instance;
    public static PluginActive Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new PluginActive();
            return s_instance;
        }
    }

    public bool MM
    {
        get { return CompileConfig.Instance.iapSDK == PaySDK.YDMM; }
    }
}
