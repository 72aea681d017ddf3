using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mounts dialogs under the UI root, one per id. Showing a mounted dialog again hands it the new
/// param and shows it.
/// </summary>
public static class UIDlgMount
{
    private static Dictionary<UIDlgId, UINewDlg> sMounted = new Dictionary<UIDlgId, UINewDlg>();
    private static GameObject sRoot;

    /// <summary>
    /// The root "UIRoot" that dialogs and windows sit under, made on first need.
    /// </summary>
    public static Transform UIRoot
    {
        get
        {
            if (sRoot == null)
                sRoot = GameObject.Find("UIRoot");
            if (sRoot == null)
                sRoot = new GameObject("UIRoot");
            return sRoot.transform;
        }
    }

    public static void ShowDlg(UIDlgId id, Params.Param param)
    {
        UINewDlg dlg;
        ShowDlg(id, param, out dlg);
    }

    public static void ShowDlg(UIDlgId id, Params.Param param, out UINewDlg dlg)
    {
        if (sMounted.TryGetValue(id, out dlg) && dlg != null)
        {
            dlg.ChangeParam(param);
            dlg.gameObject.SetActive(true);
            return;
        }
        dlg = null;
        GameObject prefab = Resources.Load("UI/" + id) as GameObject;
        if (prefab == null)
        {
            Debugger.LogError("no dialog prefab : UI/" + id);
            return;
        }
        // Cloned inactive, so its scripts wake with mParam already set.
        bool active = prefab.activeSelf;
        prefab.SetActive(false);
        GameObject go = Object.Instantiate(prefab) as GameObject;
        prefab.SetActive(active);
        go.transform.parent = UIRoot;
        dlg = go.GetComponent<UINewDlg>();
        dlg.mParam = param;
        sMounted[id] = dlg;
        go.SetActive(true);
    }

    public static void UnMount(UIDlgId id)
    {
        UINewDlg dlg;
        if (sMounted.TryGetValue(id, out dlg))
        {
            sMounted.Remove(id);
            if (dlg != null)
                Object.Destroy(dlg.gameObject);
        }
    }

    public static void UnMount(UINewDlg dlg)
    {
        foreach (var pair in sMounted)
        {
            if (pair.Value == dlg)
            {
                UnMount(pair.Key);
                return;
            }
        }
        Object.Destroy(dlg.gameObject);
    }
}
