/// <summary>
/// The loading screens, kept as state: 1 covers a stage change, 3 is the pay-wait screen.
/// </summary>
public static class LoadingUIMgr
{
    public static bool IsLoading1 { get; private set; }
    public static bool IsLoading3 { get; private set; }

    /// <summary>
    /// Shows the loading screen and runs the callback behind it; with autoHide the screen goes
    /// when the callback is done.
    /// </summary>
    public static void showLoading1(EventDelegate.Callback cb, bool autoHide)
    {
        IsLoading1 = true;
        if (cb != null)
            cb();
        if (autoHide)
            IsLoading1 = false;
    }

    public static void showLoading3()
    {
        IsLoading3 = true;
    }

    public static void HideLoading3()
    {
        IsLoading3 = false;
    }
}
