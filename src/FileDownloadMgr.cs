using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads through a WWW with a time-out. A URL without a scheme is taken under the server
/// root that the setting "ConfigServerRoot" names.
/// </summary>
public static class FileDownloadMgr
{
    public const string Key_ServerRoot = "ConfigServerRoot";

    public static void Download(string url, Action<DownloadResult, WWW> onResult, float timeoutSec)
    {
        if (url.IndexOf("://", StringComparison.Ordinal) < 0)
            url = PlayerData.GetString(Key_ServerRoot, string.Empty) + url;
        Global.Instance.StartCoroutine(DoDownload(new WWW(url), onResult, timeoutSec));
    }

    // Unscaled time, so a paused game still times out.
    static IEnumerator DoDownload(WWW www, Action<DownloadResult, WWW> onResult, float timeoutSec)
    {
        bool[] done = new bool[1];
        Global.Instance.StartCoroutine(WaitFor(www, done));
        float start = Time.realtimeSinceStartup;
        while (!done[0])
        {
            if (Time.realtimeSinceStartup - start >= timeoutSec)
            {
                onResult(DownloadResult.TimeOut, www);
                www.Dispose();
                yield break;
            }
            yield return null;
        }
        onResult(string.IsNullOrEmpty(www.error) ? DownloadResult.Success : DownloadResult.Error, www);
    }

    static IEnumerator WaitFor(WWW www, bool[] done)
    {
        yield return www;
        done[0] = true;
    }
}
