using System;
using System.Collections.Generic;

/// <summary>
/// A role as the cfg_role table describes it.
/// </summary>
public class RoleData
{
    [Serializable]
    public class ID
    {
        public int iRoleIndex;

        public static ID Create(int roleIndex)
        {
            ID ret = new ID();
            ret.iRoleIndex = roleIndex;
            return ret;
        }
    }

    /// <summary>
    /// What unlocks the role; price type None means it is owned from the start.
    /// </summary>
    [Serializable]
    public class UnlockCondition
    {
        public PriceType priceType;
        public int val;

        public BasePrice ToPrice()
        {
            return priceType == PriceType.None ? null : BasePrice.Create(priceType, val);
        }
    }

    [Serializable]
    public class RoleInfo
    {
        public int roleIndex;
        public string roleName;
        public string picName;
        public string prefab;
        public UnlockCondition unlockCondition;

        /// <summary>
        /// Columns: index, name, picture, prefab, unlock price type, unlock price.
        /// </summary>
        public static RoleInfo Parse(List<string> list)
        {
            RoleInfo ret = new RoleInfo();
            ret.roleIndex = int.Parse(list[0]);
            ret.roleName = list[1];
            ret.picName = list[2];
            ret.prefab = list[3];
            ret.unlockCondition = new UnlockCondition();
            ret.unlockCondition.priceType = (PriceType)Enum.Parse(typeof(PriceType), list[4]);
            ret.unlockCondition.val = int.Parse(list[5]);
            return ret;
        }
    }

    public ID id;
    public int roleIndex;
    public string roleName;
    public string picName;
    public RoleInfo roleInfo;

    /// <summary>
    /// Null for a role the table does not have.
    /// </summary>
    public static RoleData Create(int roleIndex)
    {
        RoleInfo info = Global.Instance.setupMgr.configList.configRole.GetRoleInfo(roleIndex);
        if (info == null)
        {
            return null;
        }
        RoleData ret = new RoleData();
        ret.id = ID.Create(roleIndex);
        ret.roleIndex = roleIndex;
        ret.roleName = info.roleName;
        ret.picName = info.picName;
        ret.roleInfo = info;
        return ret;
    }
}
