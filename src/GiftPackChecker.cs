/*
 * Decides whether a pack may still be offered. A pack fails once the current local time passes its
 * due time. Prop and Role packs also fail when any role item in them maps to an avatar the player
 * already bought. Every other pack type gets only the time check.
 */
using UnityEngine;
using System;

/// <summary>
/// 礼包系统
/// 检查是否可以购买礼包
/// </summary>
public class GiftPackChecker {

    #region 公用方法
    /// <summary>
    /// 检查礼包是否可用
    /// </summary>
    /// <param name="item">Item.</param>
    public static bool CheckPackItem(PackItem item){
        bool ret = true;
        // If the due time could not be parsed, PackParse sets it to default(DateTime), so such a
        // pack always counts as expired here.
        if(GetTime() > item.dueTime){//超时了
            ret = false;
        }

        switch(item.type){
        case PackType.Free:
        {

        }
                break;
        case PackType.Prop:
        {
            // This break leaves only the foreach; the later break ends the switch case.
            foreach(BaseItem mItem in item.items){
                if(mItem.type == ItemType.RoleData 
                   && RoleManager.Instance.IsAvatarPurchased(RoleManager.Instance.GetAvatarUidByIndex(mItem.id))){//购买过角色
                    ret = false;
                    break;
                }
            }
        }
                break;
        case PackType.Role:
        {
            foreach(BaseItem mItem in item.items){
                if(mItem.type == ItemType.RoleData 
                   && RoleManager.Instance.IsAvatarPurchased(RoleManager.Instance.GetAvatarUidByIndex(mItem.id))){//购买过角色
                    ret = false;
                    break;
                }
            }
        }
                break;
        case PackType.Purchase:
        {

        }
                break;
        case PackType.DoubleGold:
        {

        }
                break;
        case PackType.RoleSingle:
        {

        }
                break;
        }

        return ret;
    }

    /// <summary>
    /// 获取当前时间
    /// </summary>
    /// <returns>The time.</returns>
    public static DateTime GetTime(){
        // Uses the local clock, the same one PackParse uses for its twenty-year fallback due time.
        return DateTime.Now;
    }
    #endregion
}
