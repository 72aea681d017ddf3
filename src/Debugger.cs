using UnityEngine;

/// <summary>
/// The game's log front; forwards to Unity's Debug.
/// </summary>
public static class Debugger
{
    public static void Log(object msg)
    {
        Debug.Log(msg);
    }

    public static void LogError(object msg)
    {
        Debug.LogError(msg);
    }
}
