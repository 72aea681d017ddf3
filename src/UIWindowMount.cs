using UnityEngine;

/// <summary>
/// One window at a time under the UI root; changing window destroys the one before and sends
/// the window's game node.
/// </summary>
public static class UIWindowMount
{
    private static GameObject sCurrent;

    /// <summary>
    /// The windows here take no param; callers pass null.
    /// </summary>
    public static void ChangeWindow(UIWindowId id, Params.Param param)
    {
        if (sCurrent != null)
            Object.Destroy(sCurrent);
        sCurrent = null;
        GameObject prefab = Resources.Load("UI/" + id) as GameObject;
        if (prefab == null)
        {
            Debugger.LogError("no window prefab : UI/" + id);
        }
        else
        {
            sCurrent = Object.Instantiate(prefab) as GameObject;
            sCurrent.transform.parent = UIDlgMount.UIRoot;
        }
        if (id == UIWindowId.StoreWindow)
            GameNodeMessage.Instance.BroadCast(GameNode.EnterShop);
        else if (id == UIWindowId.Home)
            GameNodeMessage.Instance.BroadCast(GameNode.BackToMain);
    }
}
