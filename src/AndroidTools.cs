using UnityEngine;

/// <summary>
/// The channel SDK's Java control class, made on first use.
/// </summary>
public static class AndroidTools
{
    private static AndroidJavaClass sSDKControl;

    public static AndroidJavaClass SDKControl
    {
        get
        {
            if (sSDKControl == null)
                sSDKControl = new AndroidJavaClass("com.util.SDKControl");
            return sSDKControl;
        }
    }
}
