using UnityEngine;

/// <summary>
/// The player's current role and its shown avatar. The current role's uid is kept in PlayerData.
/// </summary>
public class CurPlayerData
{
    const string Key_CurRoleUid = "CurRoleUid";

    private static CurPlayerData sInstance;
    public static CurPlayerData Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new CurPlayerData();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// The role picked in the role list.
    /// </summary>
    public uint selectedUid;

    private RoleData mAvatarData;
    private Avatar mAvatar;

    /// <summary>
    /// The role in play; setting it also makes it the avatar's role.
    /// </summary>
    public uint curRoleUid
    {
        get
        {
            return (uint)PlayerData.GetInt(Key_CurRoleUid, RoleManager.DefaultRole);
        }
        set
        {
            PlayerData.SetInt(Key_CurRoleUid, (int)value);
            mAvatarData = RoleData.Create((int)value);
        }
    }

    /// <summary>
    /// The role shown and offered, the current role until something else is set.
    /// </summary>
    public RoleData avatarData
    {
        get
        {
            if (mAvatarData == null)
            {
                mAvatarData = RoleData.Create((int)curRoleUid);
            }
            return mAvatarData;
        }
        set
        {
            mAvatarData = value;
        }
    }

    /// <summary>
    /// avatarData's model, made hidden on first need (from the prefab "Role/<prefab>" when there is
    /// one) and made again when the role changes.
    /// </summary>
    public Avatar avatar
    {
        get
        {
            RoleData data = avatarData;
            if (mAvatar == null || mAvatar.roleIndex != data.roleIndex)
            {
                if (mAvatar != null)
                {
                    Object.Destroy(mAvatar.gameObject);
                }
                GameObject prefab = Resources.Load("Role/" + data.roleInfo.prefab) as GameObject;
                GameObject go = prefab != null ? Object.Instantiate(prefab) as GameObject : new GameObject(data.roleInfo.prefab);
                mAvatar = go.GetComponent<Avatar>();
                if (mAvatar == null)
                {
                    mAvatar = go.AddComponent<Avatar>();
                }
                mAvatar.roleIndex = data.roleIndex;
                go.SetActive(false);
            }
            return mAvatar;
        }
    }

    /// <summary>
    /// Shows the avatar under the home's role junction, where it stands.
    /// </summary>
    public void ShowAvatar()
    {
        Avatar cur = avatar;
        cur.transform.parent = HomeMgr.Instance.curGo.roleJunct;
        cur.gameObject.SetActive(true);
    }
}
