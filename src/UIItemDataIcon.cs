/*
 * Shows an item kind: its icon, named by the item id, in the frame of its grade.
 */
using GameServer;
using UnityEngine;

public class UIItemDataIcon : MonoBehaviour
{
    public UISprite m_frame;

    public ItemData m_itemData { get; protected set; }

    public void SetItemData(ItemData itemData)
    {
        m_itemData = itemData;

        GetComponent<UISprite>().spriteName = string.Format("{0}", itemData.m_item_id);
        m_frame.spriteName = string.Format("item_frame_{0}", itemData.m_grade);
    }
}
