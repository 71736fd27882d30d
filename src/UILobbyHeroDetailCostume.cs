/*
 * Lists costume entries for a hero in a grid, and a click switches the hero's costume. SetInfo
 * rebuilds the grid only when the hero ID differs from the one last shown. It creates entries only
 * for hero IDs 2 and 9, then turns on the toggle of the entry that matches the current costume.
 * OnDisable empties the grid and forgets the hero, so the next SetInfo rebuilds. A click derives
 * the costume number from the entry's item ID and broadcasts Refresh.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroDetailCostume : MonoBehaviour {
    public UIGrid m_itemGrid;

    private HeroInfo m_heroInfo;

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    void OnEnable() {
        m_itemGrid.Reposition();
    }

    /// <summary>
    /// Clearing m_heroInfo here makes the next SetInfo treat any hero as new and rebuild the grid.
    /// </summary>
    void OnDisable() {
        for (int i = 0; i < m_itemGrid.transform.childCount; ++i) {
            Object.DestroyObject(m_itemGrid.transform.GetChild(i).gameObject);
        }
        m_heroInfo = null;
    }

    public void SetInfo(HeroInfo heroInfo) {
        // init is true when the same hero is shown again; the grid is then kept and only the
        // selection below is updated.
        bool init = false;
        if (m_heroInfo != null && heroInfo != null &&
            m_heroInfo.m_heroData.m_hero_id == heroInfo.m_heroData.m_hero_id) {
            init = true;
        }

        m_heroInfo = heroInfo;

        if (init == false) {
            for (int i = 0; i < m_itemGrid.transform.childCount; ++i) {
                Object.DestroyObject(m_itemGrid.transform.GetChild(i).gameObject);
            }

            // Any hero ID other than 2 or 9 is left with an empty grid.
            if (m_heroInfo.m_heroData.m_hero_id == 2) {
                {
                    // Each entry is parented under the grid with zero position and unit scale so
                    // the grid can lay it out, and its click handler captures that entry.
                    GameObject inventoryItem = Object.Instantiate(Resources.Load("UI/Common/CostumeShopItem")) as GameObject;

                    inventoryItem.transform.parent = m_itemGrid.transform;
                    inventoryItem.transform.localPosition = Vector3.zero;
                    inventoryItem.transform.localScale = Vector3.one;

                    UICostumeShopItem itemIcon = inventoryItem.GetComponent<UICostumeShopItem>();
                    itemIcon.SetInfo(10200);

                    UIEventTrigger iconClickTrigger = inventoryItem.GetComponent<UIEventTrigger>();
                    iconClickTrigger.onClick.Add(new EventDelegate(() => OnClickItemIcon(itemIcon)));
                }

                {
                    GameObject inventoryItem = Object.Instantiate(Resources.Load("UI/Common/CostumeShopItem")) as GameObject;

                    inventoryItem.transform.parent = m_itemGrid.transform;
                    inventoryItem.transform.localPosition = Vector3.zero;
                    inventoryItem.transform.localScale = Vector3.one;

                    UICostumeShopItem itemIcon = inventoryItem.GetComponent<UICostumeShopItem>();
                    itemIcon.SetInfo(10210);

                    UIEventTrigger iconClickTrigger = inventoryItem.GetComponent<UIEventTrigger>();
                    iconClickTrigger.onClick.Add(new EventDelegate(() => OnClickItemIcon(itemIcon)));
                }
            }
            else if (m_heroInfo.m_heroData.m_hero_id == 9) {
                {
                    GameObject inventoryItem = Object.Instantiate(Resources.Load("UI/Common/CostumeShopItem")) as GameObject;

                    inventoryItem.transform.parent = m_itemGrid.transform;
                    inventoryItem.transform.localPosition = Vector3.zero;
                    inventoryItem.transform.localScale = Vector3.one;

                    UICostumeShopItem itemIcon = inventoryItem.GetComponent<UICostumeShopItem>();
                    itemIcon.SetInfo(10900);

                    UIEventTrigger iconClickTrigger = inventoryItem.GetComponent<UIEventTrigger>();
                    iconClickTrigger.onClick.Add(new EventDelegate(() => OnClickItemIcon(itemIcon)));
                }

                {
                    GameObject inventoryItem = Object.Instantiate(Resources.Load("UI/Common/CostumeShopItem")) as GameObject;

                    inventoryItem.transform.parent = m_itemGrid.transform;
                    inventoryItem.transform.localPosition = Vector3.zero;
                    inventoryItem.transform.localScale = Vector3.one;

                    UICostumeShopItem itemIcon = inventoryItem.GetComponent<UICostumeShopItem>();
                    itemIcon.SetInfo(10910);

                    UIEventTrigger iconClickTrigger = inventoryItem.GetComponent<UIEventTrigger>();
                    iconClickTrigger.onClick.Add(new EventDelegate(() => OnClickItemIcon(itemIcon)));
                }
            }

            m_itemGrid.Reposition();
        }
        else {
        }

        // Selects the entry whose item ID modulo 100 equals the current costume, e.g. 10210 gives
        // 10. Children without a UICostumeShopItem are skipped, and the loop stops at the first
        // match.
        for (int i = 0; i < m_itemGrid.transform.childCount; ++i) {
            UICostumeShopItem itemIcon = m_itemGrid.transform.GetChild(i).GetComponent<UICostumeShopItem>();
            if (itemIcon == null) {
                continue;
            }

            byte costume = (byte)(itemIcon.m_itemID % 100);
            if (costume == m_heroInfo.m_costume) {
                itemIcon.GetComponent<UIToggle>().value = true;
                break;
            }
        }
    }

    /// <summary>
    /// Same modulo-100 rule as the selection: clicking 10900 sets costume 0. The broadcast lets the
    /// detail screen redraw, including its preview model.
    /// </summary>
    public void OnClickItemIcon(UICostumeShopItem itemIcon) {
        byte costume = (byte)(itemIcon.m_itemID % 100);

        m_heroInfo.SetCostume(costume);
        UIRoot.Broadcast("Refresh");
    }
}
