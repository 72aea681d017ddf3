/*
 * Holds pet configuration rows and indexes them by pet index, with each pet's rows sorted by level
 * so a level maps to a list position. reset parses raw rows into the serialized list, and initDict
 * builds the lookup from that list. GetPetInfo and MaxLevelOfPet read the lookup, so initDict must
 * run before they are called.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigPet : AbstractConfig
{
    private Dictionary<int, List<PetInfo>> __dict;

    [SerializeField]
    List<PetInfo> listPetInfo;

    public override void reset(List<List<string>> data)
    {
        listPetInfo = new List<PetInfo>();
        foreach (List<string> list in data)
        {
            listPetInfo.Add(PetInfo.Parse(list));
        }
    }

    protected override void initDict()
    {
        __dict = new Dictionary<int, List<PetInfo>>();
        if (listPetInfo == null)
        {
            return;
        }
        foreach (PetInfo info in listPetInfo)
        {
            if (!__dict.ContainsKey(info.index))
            {
                __dict[info.index] = new List<PetInfo>();
            }
            __dict[info.index].Add(info);
        }
        foreach (List<PetInfo> list in __dict.Values)
        {
            // Sorting uses PetInfo's level comparison, so position 0 holds the lowest level.
            list.Sort();
        }
    }

    protected override void generalList()
    {
    }

    public PetInfo GetPetInfo(int index, int level)
    {
        PetInfo ret = null;

        // Level 0 or below returns null; a level above the row count is clamped, so with 3 rows,
        // level 5 returns element 2.
        if (__dict.ContainsKey(index) && level > 0)
        {
            level = Mathf.Clamp(level, 1, __dict[index].Count);
            ret = __dict[index][level - 1];
        }
        return ret;
    }

    public int MaxLevelOfPet(int index)
    {
        int ret = 0;

        if (__dict.ContainsKey(index))
        {
            ret = __dict[index].Count;
        }

        return ret;
    }

    public bool IsPetAtMaxLevel(int index, int iCurLevel)
    {
        return iCurLevel >= MaxLevelOfPet(index);
    }
}
