using UnityEngine;

/// <summary>
/// The prefabs the game loads through Resources ("UI/<id>" dialogs and windows), built in code with just
/// the objects and fields their scripts use.
/// </summary>
public static class Prefabs
{
    public static void RegisterAll()
    {
        RegisterGift();
        RegisterShop();
        RegisterRevive();
        RegisterPlatform();
    }

    // Makes a prefab asset root: children are parented under it before their scripts are added.
    public static GameObject Root(string name)
    {
        return EngineHost.CreatePrefab(name);
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    #region Gift packs
    static void RegisterGift()
    {
    }
    #endregion

    #region Shop and pay
    static void RegisterShop()
    {
    }
    #endregion

    #region Revive, less jewel, role purchase
    static void RegisterRevive()
    {
    }
    #endregion

    #region Platform dialogs
    static void RegisterPlatform()
    {
    }
    #endregion
}
