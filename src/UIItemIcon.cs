/*
 * Shows one item the player holds: the item's icon and how many of it there are.
 */
using GameServer;
using UnityEngine;

public class UIItemIcon : MonoBehaviour
{
    public UIItemDataIcon m_itemDataIcon;
    public UILabel m_countLabel;

    public ItemInfo m_itemInfo { get; protected set; }

    public void SetItemInfo(ItemInfo itemInfo)
    {
        m_itemInfo = itemInfo;

        m_itemDataIcon.SetItemData(itemInfo.m_itemData);
        m_countLabel.text = itemInfo.item_count.ToString();
    }
}
