/*
 * Draws one equipment slot of a hero. A filled slot shows the item's icon, its grade frame and one
 * star per upgrade level. An empty slot shows a green or yellow plus, picked from an item check,
 * or nothing at all. SetInfo stores the hero and slot, and the detail screen reads them back when
 * the icon is clicked.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UIEquipIcon : MonoBehaviour {
    public HeroInfo m_heroInfo { get; protected set; }
    public byte m_equipSlot { get; protected set; }

    public UISprite m_itemIcon;
    public UISprite m_frame;
    public UIGrid m_starGrid;
    public UISprite[] m_stars;
    public UISprite m_plus;

    // Use this for initialization
    void Start () {
    }

    /// <summary>
    /// Lays the star grid out again each time the icon is shown.
    /// </summary>
    void OnEnable() {
        m_starGrid.Reposition();
    }
	
    // Update is called once per frame
    void Update () {
    }

    public void SetInfo(HeroInfo info, byte equipIndex) {
        m_heroInfo = info;

        m_equipSlot = equipIndex;

        // The hero's equip array is indexed directly by slot, so equipIndex must be within its
        // bounds.
        HeroInfo.Equip equip = info.m_equips[m_equipSlot];

        // An item ID of zero marks an empty slot: the icon, the frame and every star are hidden,
        // and the plus marker is used instead.
        if (equip.m_itemID == 0) {
            m_itemIcon.enabled = false;
            m_frame.enabled = false;

            for (int i = 0; i < m_stars.Length; ++i) {
                m_stars[i].gameObject.SetActive(false);
            }

            // An empty slot asks about the item whose ID is the slot index plus one, e.g. slot 0
            // checks item 1; the detail screen uses the same mapping on click.
            ushort itemID = (ushort)(m_equipSlot + 1);
            int count = NetworkManager.Instance.m_gameNetClient.m_items.IsExistItem(itemID, 1);

            // A result of 0 gives a green plus, 2 gives a yellow plus, and any other value hides
            // the plus.
            if (count == 0) {
                m_plus.enabled = true;
                m_plus.spriteName = "icon_plus_green";
            }
            else if (count == 2) {
                m_plus.enabled = true;
                m_plus.spriteName = "icon_plus_yellow";
            }
            else {
                m_plus.enabled = false;
            }
        }
        else {
            m_itemIcon.enabled = true;
            m_frame.enabled = true;
            m_plus.enabled = false;

            ItemData itemData = ServerData.Instance.m_itemsData.GetData(equip.m_itemID);

            m_itemIcon.spriteName = string.Format("{0}", itemData.m_item_id);
            m_frame.spriteName = string.Format("item_frame_{0}", itemData.m_grade);
            // Shows the first m_upgrade stars: with 5 stars and an upgrade of 2, stars 0 and 1 are
            // active and stars 2 to 4 are inactive.
            for (int i = 0; i < m_stars.Length; ++i) {
                if (i < equip.m_upgrade) {
                    m_stars[i].gameObject.SetActive(true);
                }
                else {
                    m_stars[i].gameObject.SetActive(false);
                }
            }

            m_starGrid.Reposition();
        }
    }
}
