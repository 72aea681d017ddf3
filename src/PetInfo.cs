/*
 * Holds one pet configuration row parsed from an ordered list of string columns, and compares rows
 * by level so that a sorted list maps level to position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PetInfo : System.IComparable
{
    // 配置表 index 字段
    public int index;
    public int level;
    public string name;
    public string prefab;

    // 快乐值转换比例
    public int ScoreBuffPercent;

    // HP
    public int HP = 1;

    // icon 名
    public string IconName;

    // 升级属性
    public WorthInfo worth;

    public string typeStr;
    public string skillStr;
    public string iconStr;

    /// <summary>
    /// Expects at least 11 columns; columns 0, 1, 4 and 5 must parse as ints, column 7 is decoded
    /// as JSON, and the prefab column comes before the name.
    /// </summary>
    public static PetInfo Parse(List<string> list)
    {
        PetInfo ret = new PetInfo();
        ret.index = int.Parse(list[0]);
        ret.level = int.Parse(list[1]);
        ret.prefab = list[2];
        ret.name = list[3];
        ret.ScoreBuffPercent = int.Parse(list[4]);
        ret.HP = int.Parse(list[5]);

        ret.IconName = list[6];
        ret.worth = new WorthInfo(MiniJSON.jsonDecode(list[7]) as Hashtable);
        ret.typeStr = list[8];
        ret.skillStr = list[9];
        ret.iconStr = list[10];

        return ret;
    }

    public int CompareTo(object obj)
    {
        PetInfo other = obj as PetInfo;
        // Anything that is not a PetInfo compares as smaller than this row.
        if (other == null)
        {
            return 1;
        }
        return level.CompareTo(other.level);
    }
}
