/// <summary>
/// Parameterless void callback for messages, the same shape as LoadingCb.
/// </summary>
public delegate void MessageCB();
