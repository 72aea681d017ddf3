using UnityEngine;

/// <summary>
/// Adds no behaviour; everything comes from BelteLor_SubPack.
/// </summary>
public class Beltelor_SubPackProp : BelteLor_SubPack
{
}
