/*
 * Checks gift packs through a visitor: each pack calls back the Visit overload for its own kind.
 * OwnChecker asks whether the player already has any item in a normal pack, and RepeatChecker asks
 * GiftSystem whether the pack is recorded. PackChecker combines the two into status codes for node
 * entries, normal packs and random packs.
 */
namespace NSGiftSystem
{
    public interface IPackChacker
    {
        bool Visit(PackItem pack);
        bool Visit(PackRandom pack);
    }
    public class OwnChecker : IPackChacker
    {

        #region IPackChacker 成员

        /// <summary>
        /// True as soon as one item is owned; an empty item array gives false.
        /// </summary>
        public bool Visit(PackItem pack)
        {
            var result = false;
            foreach (var item in pack.items)
            {
                if (HasOwn(item))
                {
                    Debugger.Log("has own item : " + item.ToString());
                    result = true;
                    break ;
                }
            }
            return result;
        }

        public bool Visit(PackRandom pack)
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Role data is owned when the avatar slot numbered by the item id has a non-zero uid. For
        /// props, only the permanent double-gold type is checked, against a persistent flag; every
        /// other item gives false.
        /// </summary>
        bool HasOwn(BaseItem item)
        {
            if (ItemTypeTools.isRoleData(item.type))
            {
                return RoleManager.Instance.GetAvatarUidByIndex(item.id) != 0;
            }
            else if (ItemTypeTools.isProp(item.type))
            {
                PropInfo prop = PropManager.Instance.GetPropInfo(item.id);
                if (prop.PropType == Prop.Type.DoubleGold_Forever)
                    return PersisitentAttribute.Instance.HasPersistentAttr(PersistentFlags.PersistentDoubleGolds);
            }
            return false;
        }
    }
    public class RepeatChecker : IPackChacker
    {
        #region IPackChacker 成员

        public bool Visit(PackItem pack)
        {
            return GiftSystem.Instance.HasRecord(pack);
        }

        public bool Visit(PackRandom pack)
        {
            return GiftSystem.Instance.HasRecord(pack);
        }

        #endregion
    }
    public class PackChecker
    {
        private RepeatChecker mRepeatChecker = new RepeatChecker();
        private OwnChecker mOwnChecker = new OwnChecker();
        /// <summary>
        /// Looks the entry's id up in the channel that owns its node, as a normal or a random pack
        /// depending on the entry type.
        /// </summary>
        public int CheckPack(PackNode.Elem pack)
        {
            if (pack.type == PackNode.Type.Normal)
                return CheckNormal(pack.node.parent.GetPackItem(pack.packId));
            else
                return CheckRandom(pack.node.parent.GetRandomPack(pack.packId));
        }
        /// <summary>
        /// Returns 1 for owned, 2 for already recorded, and 0 otherwise. The ownership test runs
        /// first, so a pack that is both owned and recorded gives 1, and a null pack gives 0.
        /// </summary>
        public int CheckNormal(PackItem packItem)
        {
            if (packItem != null && packItem.Visit(mOwnChecker))
            {
                return 1;
            }
            if (packItem != null && packItem.Visit(mRepeatChecker))
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Returns 1 only when every sub-pack is recorded or owned, and 0 at the first one that is
        /// neither. An empty mRealPacks gives 1.
        /// </summary>
        public int CheckRandom(PackRandom packItem)
        {
            var result = 1;
            for (int i = 0; i < packItem.mRealPacks.Count; i++)
            {
                var val = packItem.mRealPacks[i];
                var subPack = packItem.GetRealPack(val.i1);
                if (subPack.Visit(mRepeatChecker) || subPack.Visit(mOwnChecker))
                    continue ;
                result = 0;
                break ;
            }
            return result;
        }

        public bool CheckRecord(IPackItem pack)
        {
            return pack.Visit(this.mRepeatChecker);
        }

        public bool CheckOwn(IPackItem pack)
        {
            return pack.Visit(this.mOwnChecker);
        }
    }
}
