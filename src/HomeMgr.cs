using UnityEngine;

/// <summary>
/// The home scene's objects, made on first need as "Home" with a child "roleJunct".
/// </summary>
public class HomeMgr
{
    private static HomeMgr sInstance;
    public static HomeMgr Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new HomeMgr();
            }
            return sInstance;
        }
    }

    private HomeGo mCurGo;
    public HomeGo curGo
    {
        get
        {
            if (mCurGo == null)
            {
                GameObject home = new GameObject("Home");
                mCurGo = home.AddComponent<HomeGo>();
                mCurGo.roleJunct = new GameObject("roleJunct").transform;
                mCurGo.roleJunct.parent = home.transform;
            }
            return mCurGo;
        }
    }
}

/// <summary>
/// The home object: where the role's avatar stands.
/// </summary>
public class HomeGo : MonoBehaviour
{
    public Transform roleJunct;
}
