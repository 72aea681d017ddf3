/*
 * Decides on enable which main-screen gift buttons to show for the current channel, then keeps the
 * timed-gift button in step each frame. For each of three nodes, a pack is offered only if the
 * current hour is open in the node's popupTimes and a roll of 0 to 99 falls at or under the node's
 * rate. Role and pet offers also need at least one of slots 1 to 3 to be missing. The button
 * handlers open GiftSystem dialogs with the pack that was chosen.
 */
using UnityEngine;
using System.Collections.Generic;
public class MainUIGift : MonoBehaviour {
    PackItem rolePack;
    PackItem petPack;
    PackItem timePack;

    [SerializeField]
    GameObject roleGiftBtn;
    [SerializeField]
    GameObject petGiftBtn;
    [SerializeField]
    GameObject timeGiftBtn;
	void Start () {
	
	}
	
	/// <summary>
	/// Hides the timed button when no timed pack was chosen. Shows it once the pack's due time is
	/// still in the future; an inactive button is left hidden after that time.
	/// </summary>
	void Update () {
        if (timePack == null && timeGiftBtn.activeSelf)
        {
            timeGiftBtn.SetActive(false);
        }
        else if(timePack != null && timePack.dueTime > System.DateTime.Now && !timeGiftBtn.activeSelf)
        {
            timeGiftBtn.SetActive(true);
        }
	}

    /// <summary>
    /// Buttons are only switched on here, never off, so one shown during an earlier enable stays
    /// shown.
    /// </summary>
    void OnEnable()
    {
        var channel = GiftSystem.Instance.GetChannelConfig(CompileConfig.Instance.customChannel);
        if (channel == null)
            return;
        var roleNode = channel.GetPackNode(GameNode.MainRoleGift);
        if (roleNode != null)
        {
            // popupTimes is read by the hour (0 to 23), so the string needs at least 24
            // characters, and '1' opens that hour.
            if(roleNode.popupTimes[System.DateTime.Now.Hour] == '1')
            {
                // The integer Range gives 0 to 99, and the test below is <=, so a rate of 30
                // passes on 31 of 100 values.
                var val = Random.Range(0, 100);
                var all = true;
                // all stays true only when avatar slots 1, 2 and 3 all have a non-zero uid, which
                // blocks the role offer.
                for (int i = 1; i < 4; i++)
                {
                    if (RoleManager.Instance.GetAvatarUidByIndex(i) != 0)
                        continue;
                    all = false;
                    break;
                }
                if (val <= roleNode.rate && roleNode.packList.Count > 0 && !all)
                {
                    this.rolePack = channel.GetPackItem(roleNode.packList[0].packId);
                    this.roleGiftBtn.SetActive(true);
                }
            }
        }
        var petNode = channel.GetPackNode(GameNode.MainPetGift);
        if (petNode != null)
        {
            if (petNode.popupTimes[System.DateTime.Now.Hour] == '1')
            {
                var val = Random.Range(0, 100);
                var all = true;
                for (int i = 1; i < 4; i++)
                {
                    // Same test for pets 1 to 3, with 1 as the second argument of isOwnPet.
                    if (PetManager.Instance.isOwnPet(i, 1))
                        continue;
                    all = false;
                    break;
                }
                if (val <= petNode.rate && petNode.packList.Count > 0 && !all)
                {
                    this.petPack = channel.GetPackItem(petNode.packList[0].packId);
                    this.petGiftBtn.SetActive(true);
                }
            }
        }
        // There is no ownership test here and no button change; Update shows the button once
        // timePack is set.
        var timeNode = channel.GetPackNode(GameNode.MainTimeGift);
        if (timeNode != null)
        {
            if (timeNode.popupTimes[System.DateTime.Now.Hour] == '1')
            {
                var val = Random.Range(0, 100);
                if (val <= timeNode.rate && timeNode.packList.Count > 0)
                {
                    this.timePack = channel.GetPackItem(timeNode.packList[0].packId);
                }
            }
        }
    }

    public void HandeOnShowFreePack()
    {
    }
    /// <summary>
    /// The dialog gets role data items 1, 2 and 3 (one each) together with the role pack chosen in
    /// OnEnable, which may be null.
    /// </summary>
    public void HandeOnShowRolePack()
    {
        var list = new List<BaseItem>();
        list.Add(BaseItem.Create(ItemType.RoleData, 1, 1));
        list.Add(BaseItem.Create(ItemType.RoleData, 2, 1));
        list.Add(BaseItem.Create(ItemType.RoleData, 3, 1));
        GiftSystem.Instance.ShowRolePackDlg(list, null, this.rolePack);
    }
    public void HandeOnShowPetPack()
    {
        var list = new List<BaseItem>();
        list.Add(BaseItem.Create(ItemType.Pet, 1, 1));
        list.Add(BaseItem.Create(ItemType.Pet, 2, 1));
        list.Add(BaseItem.Create(ItemType.Pet, 3, 1));
        GiftSystem.Instance.ShowPetPackDlg(list, null, this.petPack);
    }
    public void HandeOnShowTimePack()
    {
        // Copies the pack's item array into a new list; timePack must be set, which the button's
        // visibility in Update ensures.
        GiftSystem.Instance.ShowTimePackDlg(new List<BaseItem>(this.timePack.items), null, this.timePack);
    }
}
