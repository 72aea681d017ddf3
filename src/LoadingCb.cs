/// <summary>
/// Parameterless void callback named for loading notifications.
/// </summary>
public delegate void LoadingCb();
