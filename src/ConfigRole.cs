/*
 * Parses one role record per table row and serves them by role index. reset fills the serialized
 * list and initDict builds the lookup from that list. __dict is assigned only in initDict, so
 * GetRoleInfo works only after initDict has run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cfg_role table, by role index.
/// </summary>
public class ConfigRole : AbstractConfig
{
    private Dictionary<int, RoleData.RoleInfo> __dict;

    [SerializeField]
    List<RoleData.RoleInfo> listRoleInfo;

    public override void reset(List<List<string>> data)
    {
        listRoleInfo = new List<RoleData.RoleInfo>();
        foreach (List<string> list in data)
        {
            listRoleInfo.Add(RoleData.RoleInfo.Parse(list));
        }
    }

    protected override void initDict()
    {
        __dict = new Dictionary<int, RoleData.RoleInfo>();
        // With no list, the map stays empty and every lookup returns null.
        if (listRoleInfo == null)
        {
            return;
        }
        foreach (RoleData.RoleInfo info in listRoleInfo)
        {
            // A repeated roleIndex keeps the later row's record.
            __dict[info.roleIndex] = info;
        }
    }

    protected override void generalList()
    {
    }

    /// <summary>
    /// Null for an unknown role.
    /// </summary>
    public RoleData.RoleInfo GetRoleInfo(int roleIndex)
    {
        RoleData.RoleInfo ret = null;
        __dict.TryGetValue(roleIndex, out ret);
        return ret;
    }
}
