/*
 * Loads costume rows from table data and indexes them by role, with each role's list sorted by
 * index. reset parses the rows into listReInfo; initDict then groups them, and the lookups read
 * only that grouped dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

#region Difined types

[Serializable]
public class ReloadingInfo : IComparable     //实现IComparable，按序号排序
{
    public int role;
    public int index;
    public int prise;
    public string prefabName;
    public string iconName;
    public string name;
    public WorthInfo worth;

    /// <summary>
    /// Expects seven columns in order: role, index, price, prefab name, icon name, name, and worth
    /// as a JSON object decoded by MiniJSON into a Hashtable.
    /// </summary>
    public static ReloadingInfo Parse(List<string> list)        //解析数据
    {
        ReloadingInfo ins = new ReloadingInfo();
        ins.role = int.Parse(list[0]);
        ins.index = int.Parse(list[1]);
        ins.prise = int.Parse(list[2]);
        ins.prefabName = list[3];
        ins.iconName = list[4];
        ins.name = list[5];
        Hashtable worthdata = MiniJSON.jsonDecode(list[6]) as Hashtable;
        ins.worth = new WorthInfo(worthdata);
        return ins;
    }

    /// <summary>
    /// Orders by index ascending; List.Sort in initDict relies on it.
    /// </summary>
    public int CompareTo(object obj)  //按序号比较
    {
        ReloadingInfo ins = obj as ReloadingInfo;
        if (ins.index == index)
            return 0;
        else if (index > ins.index)
            return 1;
        else
            return -1;
    }
}

#endregion

public class ReloadingConfig : AbstractConfig
{
    //存放cfg_reloading表
    [SerializeField]
    List<ReloadingInfo> listReInfo;
    //以roleindex为key存放数据
    Dictionary<int, List<ReloadingInfo>> __dict;

    public override void reset(List<List<string>> data)     //重置一下配置文件数据
    {
        listReInfo = new List<ReloadingInfo>();
        foreach (List<string> list in data)
        {
            listReInfo.Add(ReloadingInfo.Parse(list));          //解析数据
        }
    }

    protected override void generalList()   //配置文件生成列表
    {
    }

    /// <summary>
    /// Must run after reset has filled listReInfo; otherwise the dictionary stays empty and every
    /// lookup misses.
    /// </summary>
    protected override void initDict()  //记得要弄字典
    {
        __dict = new Dictionary<int, List<ReloadingInfo>>();        //创建字典

        if (listReInfo == null)     //没东西就不执行
        {
            return;
        }

        foreach (ReloadingInfo info in listReInfo)   //遍历换装信息列表
        {
            if (!__dict.ContainsKey(info.role))      //列表的一项不是字典的键
            {
                __dict[info.role] = new List<ReloadingInfo>();       //把列表的一项给字典赋值为空列表
            }
            __dict[info.role].Add(info);      //列表的项放到自己建的字典里面的一项中列表的末尾
        }

        foreach (List<ReloadingInfo> value in __dict.Values)    //遍历字典所有的值
        {
            // Sorting puts each role's costumes in ascending index order, for example indexes 2,
            // 0, 1 become 0, 1, 2.
            value.Sort();           //按序号排序
        }
    }

    /// <summary>
    /// Returns null when the role has no rows or none of its rows has this index; index defaults to
    /// 0.
    /// </summary>
    public ReloadingInfo GetReInfo(int iRoleIndex, int index = 0)   //获取换装信息
    {
        ReloadingInfo reInfo = null;

        if (__dict.ContainsKey(iRoleIndex))
        {
            reInfo = __dict[iRoleIndex].Find(delegate(ReloadingInfo info){
                return info.index == index;
            });
        }

        return reInfo;
    }

    public List<ReloadingInfo> GetRoleReInfo(int iRoleIndex)    //获取角色换装信息
    {
        // Unlike GetReInfo, a role with no rows makes the indexer throw KeyNotFoundException.
        return __dict[iRoleIndex];
    }
}
