/*
 * Holds the prop rows: reset parses each row into a PropInfo, initDict indexes them by PropIndex,
 * and GetPropInfo reads only that index. resetData therefore has to run before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cfg_prop table, by prop index.
/// </summary>
public class ConfigProp : AbstractConfig
{
    private Dictionary<int, PropInfo> __dict;

    [SerializeField]
    List<PropInfo> listPropInfo;

    public override void reset(List<List<string>> data)
    {
        listPropInfo = new List<PropInfo>();
        foreach (List<string> list in data)
        {
            listPropInfo.Add(PropInfo.Parse(list));
        }
    }

    protected override void initDict()
    {
        __dict = new Dictionary<int, PropInfo>();
        if (listPropInfo == null)
        {
            return;
        }
        foreach (PropInfo info in listPropInfo)
        {
            // If PropIndex repeats, the later row wins.
            __dict[info.PropIndex] = info;
        }
    }

    protected override void generalList()
    {
    }

    /// <summary>
    /// Null for an unknown prop.
    /// </summary>
    public PropInfo GetPropInfo(int index)
    {
        PropInfo ret = null;
        __dict.TryGetValue(index, out ret);
        return ret;
    }
}
