using System;
using System.Collections.Generic;

/// <summary>
/// Which roles the player owns, kept in PlayerData. An owned role's uid is its index; 0 means
/// not owned. A role with no unlock price is owned from the start.
/// </summary>
public class RoleManager
{
    const string Key_OwnedRoles = "OwnedRoles";

    /// <summary>
    /// The role played before any other is chosen.
    /// </summary>
    public const int DefaultRole = 4;

    private static RoleManager sInstance;
    public static RoleManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new RoleManager();
            }
            return sInstance;
        }
    }

    public uint GetAvatarUidByIndex(int roleIndex)
    {
        RoleData.RoleInfo info = Global.Instance.setupMgr.configList.configRole.GetRoleInfo(roleIndex);
        if (info == null)
        {
            return 0;
        }
        bool owned = info.unlockCondition.ToPrice() == null || OwnedRoles().Contains(roleIndex.ToString());
        return owned ? (uint)roleIndex : 0;
    }

    public bool IsAvatarPurchased(uint uid)
    {
        return uid != 0 && GetAvatarUidByIndex((int)uid) == uid;
    }

    /// <summary>
    /// Makes the role owned and returns its uid (0 for a role the table does not have).
    /// </summary>
    public uint OnAvatarPurchased(RoleData.ID id)
    {
        if (GetAvatarUidByIndex(id.iRoleIndex) == 0 && Global.Instance.setupMgr.configList.configRole.GetRoleInfo(id.iRoleIndex) != null)
        {
            PlayerData.SetString(Key_OwnedRoles, PlayerData.GetString(Key_OwnedRoles, string.Empty) + id.iRoleIndex + Const.stringSplitSymble1);
        }
        return GetAvatarUidByIndex(id.iRoleIndex);
    }

    List<string> OwnedRoles()
    {
        return new List<string>(PlayerData.GetString(Key_OwnedRoles, string.Empty).Split(new string[] { Const.stringSplitSymble1 }, StringSplitOptions.RemoveEmptyEntries));
    }
}
