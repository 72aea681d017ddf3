using System;
using UnityEngine;

/// <summary>
/// One piece of road SceneGen holds; exteriorObj is its scenery.
/// </summary>
[Serializable]
public class RoadClip
{
    public GameObject exteriorObj;
}
