/*
 * Shows one item's name, description, icon and owned count for a hero's equip slot, and sends the
 * equip request. SetInfo fills the view and decides whether equipping is offered.
 * OnClickEquipButton sends the request. On success, the reply updates local inventory and hero
 * state, broadcasts Refresh and closes the popup.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UIItemPopup : MonoBehaviour {
    public HeroInfo m_heroInfo { get; protected set; }
    public ItemInfo m_itemInfo { get; protected set; }
    public ItemData m_itemData { get; protected set; }
    public byte m_equipSlot { get; protected set; }

    public UILabel m_nameLabel;
    public UILabel m_countLabel;
    public UILabel m_descriptionLabel;
    public UILabel m_helpLabel;
    public UIItemDataIcon m_itemIcon;
    public UIButton m_equipButton;

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    public void SetInfo(HeroInfo heroInfo, ItemData itemData, byte equipSlot) {
        m_heroInfo = heroInfo;
        m_equipSlot = equipSlot;

        m_itemData = itemData;

        // The owned-item record; null means the player holds none of this item, which the else
        // branch shows as a red zero.
        m_itemInfo = NetworkManager.Instance.m_gameNetClient.m_items.GetData(m_itemData.m_item_id);

        m_nameLabel.text = m_itemData.m_name;
        m_descriptionLabel.text = m_itemData.m_description;
        m_itemIcon.SetItemData(m_itemData);

        if (m_itemInfo != null) {
            m_countLabel.text = string.Format("[101010]보유 [3030FF]{0}[-] [101010]개", m_itemInfo.item_count);

            // The equip button is enabled only when IsExistItem returns 0 and the hero has nothing
            // in this slot.
            if (NetworkManager.Instance.m_gameNetClient.m_items.IsExistItem(m_itemData.m_item_id, 1) == 0 &&
                heroInfo.IsEquip(equipSlot) == false) {
                m_equipButton.isEnabled = true;
            }
            else {
                m_equipButton.isEnabled = false;
            }
        }
        else {
            m_countLabel.text = "[101010]보유 [FF3030]0[-] [101010]개";
            m_equipButton.isEnabled = false;
        }
    }

    public void OnClickBackButton() {
        gameObject.SetActive(false);
    }

    public void OnClickEquipButton() {
        // The callback reads m_itemData and m_equipSlot when the reply arrives, not when the
        // request is sent, so a SetInfo in between changes what gets applied.
        NetworkManager.Instance.m_gameNetClient.RequestItemEquip(m_heroInfo.m_heroData.m_hero_id, m_equipSlot,
            (ReceivePacket packet) => { OnItemEquip(packet, m_itemData, m_equipSlot); });
    }

    void OnItemEquip(ReceivePacket receivePacket, ItemData itemData, byte equipSlot) {
        Debug.Log("OnItemEquip");
        // The reply starts with a result byte; only Success changes anything, and every other code
        // leaves state and popup as they are.
        NetErrorDefine result = (NetErrorDefine)receivePacket.ReadByte();
        switch (result) {
        case NetErrorDefine.Success:
            Debug.Log("OnItemEquip Success");
            // Mirrors the server locally: one of the item leaves the inventory, the hero's slot
            // takes its ID, and the Refresh broadcast lets every listening screen redraw.
            NetworkManager.Instance.m_gameNetClient.m_items.Delete(itemData.m_item_id, 1);
            m_heroInfo.SetEquip(equipSlot, itemData.m_item_id);
            UIRoot.Broadcast("Refresh");
            OnClickBackButton();
            break;

        case NetErrorDefine.NotEnoughItem:
            break;
        }
    }
}
