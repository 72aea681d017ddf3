/*
 * Holds a list of costume prefabs as a ScriptableObject and, once Deserialize has built a name
 * map, hands out new instances by prefab name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReloadingList : ScriptableObject
{
    [Header ("保存对换装角色的引用")]
    //对换装角色的引用
    public List<GameObject> listReloadingPrefab;    
    public Dictionary<string, GameObject> dictNamePrefab;   //换装角色的名字跟物体放到字典里
    
    GameObject ReloadingPrefabPool;

    public void Deserialize()       //换装角色的名字跟物体放到字典里
    {
        dictNamePrefab = new Dictionary<string, GameObject>();
        ReloadingPrefabPool = new GameObject("ReloadingPrefabPool");

        if (listReloadingPrefab != null)
        {
            foreach (var item in listReloadingPrefab)
            {
                // UnityEngine.Object's bool conversion skips both null and destroyed entries.
                if (!item)
                {
                    continue;
                }

                // When two prefabs share a name, the later one in the list wins.
                dictNamePrefab[item.name] = item;
            }
        }
    }

    GameObject InstantiateObject(Object obj)     //暂时没用，实例化对象
    {
        return Object.Instantiate(obj) as GameObject;
    }

    public GameObject GetReloadingPrefab(string name)       //根据名字得到换装角色
    {
        GameObject prefab = null;
        dictNamePrefab.TryGetValue(name, out prefab);
        if(!prefab)
        {
            Debugger.LogError("Cannot find Reloading Prefab with name " + name);
            return null;
        }

        // Each call returns a new clone that the caller owns; Deserialize must have run first so
        // that dictNamePrefab exists.
        return Object.Instantiate(prefab) as GameObject;
    }
}
