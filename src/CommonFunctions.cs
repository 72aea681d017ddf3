/*
 * Shared helpers for null-tolerant callbacks, cloning, reparenting and channel parsing. The
 * largest path takes award items and hands each one to the role, pet, prop or jewel system that
 * its type and prop kind select, then returns the items it went through.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Small helpers shared by the UI and the gift packs.
/// </summary>
public static class CommonFunctions
{
    public static void CallAction(Action act)
    {
        if (act != null)
            act();
    }

    public static void CallAction<T1, T2>(Action<T1, T2> act, T1 arg1, T2 arg2)
    {
        if (act != null)
            act(arg1, arg2);
    }

    /// <summary>
    /// Clones the object the component sits on and returns the clone's component.
    /// </summary>
    public static T CreateGO<T>(T prefab) where T : Component
    {
        // Instantiate copies the whole object with its children; the returned T is the one on the
        // clone's root.
        GameObject go = UnityEngine.Object.Instantiate(prefab.gameObject) as GameObject;
        return go.GetComponent<T>();
    }

    public static void ResetTransform(Transform child, Transform parent)
    {
        // Setting the parent first and then zeroing the local values puts the child exactly at the
        // parent's origin, unrotated and at unit scale.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    /// <summary>
    /// A channel by its name or its number; anything else is Default.
    /// </summary>
    public static ChannelType ParseChannel(string channel)
    {
        ChannelType ret;
        // TryParse takes a name like "Default" or a number. A number that no member has still
        // parses, so IsDefined sends it to Default, which is also the result for a null or unknown
        // name.
        if (!Enum.TryParse<ChannelType>(channel, out ret) || !Enum.IsDefined(typeof(ChannelType), ret))
            ret = ChannelType.Default;
        return ret;
    }

    public static List<BaseItem> DispatchAward(BaseItem item)
    {
        return DispatchAward(new BaseItem[] { item });
    }

    public static List<BaseItem> DispatchAward(List<BaseItem> items)
    {
        // A null list becomes an empty result.
        return DispatchAward(items == null ? null : items.ToArray());
    }

    /// <summary>
    /// Gives each item to the player and returns the items given; null entries are skipped.
    /// </summary>
    public static List<BaseItem> DispatchAward(BaseItem[] items)
    {
        List<BaseItem> given = new List<BaseItem>();
        if (items == null)
            return given;
        foreach (BaseItem item in items)
        {
            if (item == null)
                continue;
            // An item type outside these three cases changes nothing but is still added to the
            // result.
            switch (item.type)
            {
                case ItemType.RoleData:
                    // Role and pet items use only id; their num is ignored.
                    RoleManager.Instance.OnAvatarPurchased(RoleData.ID.Create(item.id));
                    break;
                case ItemType.Pet:
                    PetManager.Instance.AddPet(item.id);
                    break;
                case ItemType.Prop:
                    DispatchProp(item);
                    break;
            }
            given.Add(item);
        }
        return given;
    }

    static void DispatchProp(BaseItem item)
    {
        // The prop's kind, not its index, picks the target: gold adds num to the GOLD prop, jewel
        // adds num to JewelMgr, a forever double-gold prop only sets its flag and ignores num, and
        // any other prop adds num of itself.
        switch (PropManager.Instance.GetPropInfo(item.id).PropType)
        {
            case Prop.Type.Gold:
                PropManager.Instance.AddProp(PropManager.GOLD, item.num);
                break;
            case Prop.Type.Jewel:
                JewelMgr.Instance.AddJewel(item.num);
                break;
            case Prop.Type.DoubleGold_Forever:
                PersisitentAttribute.Instance.SetPersistentAttr(PersistentFlags.PersistentDoubleGolds);
                break;
            default:
                PropManager.Instance.AddProp(item.id, item.num);
                break;
        }
    }
}
