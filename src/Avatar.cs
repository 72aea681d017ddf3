using UnityEngine;

/// <summary>
/// The shown model of a role.
/// </summary>
public class Avatar : MonoBehaviour
{
    public int roleIndex;
}
