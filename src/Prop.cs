using UnityEngine;

/// <summary>
/// A prop in the scene, such as the gold brick; Type names the kinds of prop in cfg_prop.
/// </summary>
public class Prop : MonoBehaviour
{
    public enum Type
    {
        Gold,
        Jewel,
        DoubleGold_Forever,
        Spurt,
        Shield
    }
}
