using System;
using System.Collections.Generic;

/// <summary>
/// One row of cfg_prop.
/// </summary>
[Serializable]
public class PropInfo
{
    public int PropIndex;
    public Prop.Type PropType;
    public string PropIconName;

    /// <summary>
    /// Columns: index, type, icon (a fourth, the name, is not read).
    /// </summary>
    public static PropInfo Parse(List<string> list)
    {
        PropInfo ret = new PropInfo();
        ret.PropIndex = int.Parse(list[0]);
        ret.PropType = (Prop.Type)Enum.Parse(typeof(Prop.Type), list[1]);
        ret.PropIconName = list[2];
        return ret;
    }
}
