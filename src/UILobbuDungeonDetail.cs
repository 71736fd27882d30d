/*
 * Fills the dungeon detail panel from the selection the dungeon icon stored on the network client:
 * name, description, food cost and one item icon per drop entry. Disabling clears the icons so the
 * next opening does not stack them. The hero deck button marks the game as a dungeon run before
 * opening the deck.
 */
using UnityEngine;
using GameServer;

public class UILobbuDungeonDetail : MonoBehaviour 
{
    public UILabel m_title;
    public UILabel m_description;
    public UILabel m_food;

    public UIGrid m_monsterGrid;
    public UIGrid m_itemGrid;

    DungeonInfo m_dungeonInfo;

	// Use this for initialization
	void Start () 
    {
	}

    void OnEnable()
    {
        m_dungeonInfo = NetworkManager.Instance.m_gameNetClient.m_selectedDungeonInfo;

        m_title.text = m_dungeonInfo.m_dungeonData.m_name;
        m_description.text = m_dungeonInfo.m_dungeonData.m_description;
        m_food.text = m_dungeonInfo.m_dungeonData.m_req_food.ToString();

        foreach (DungeonData.DropItemInfo dropItemInfo in m_dungeonInfo.m_dungeonData.m_itemList)
        {
            // Entries with item ID 0 get no icon.
            if (dropItemInfo.m_itemID == 0)
            {
                continue;
            }

            GameObject go = GameObject.Instantiate(Resources.Load("UI/Common/ItemDataIcon")) as GameObject;
            // Local position and scale are reset after parenting so that only the grid's
            // Reposition decides placement.
            go.transform.parent = m_itemGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            UIItemDataIcon itemDataIcon = go.GetComponent<UIItemDataIcon>();
            itemDataIcon.SetItemData(ServerData.Instance.m_itemsData.GetData(dropItemInfo.m_itemID));
        }
        m_itemGrid.Reposition();
    }

    void OnDisable()
    {
        // Destroy is deferred until the end of the frame, so childCount stays fixed and the
        // forward index reaches every child.
        for (int i = 0; i < m_itemGrid.transform.childCount; ++i)
        {
            GameObject.DestroyObject(m_itemGrid.transform.GetChild(i).gameObject);
        }
    }

	// Update is called once per frame
	void Update () 
    {
	}

    public void OnClickBackButton()
    {
        LobbyMain.Instance.PopPanelState();
    }

    public void OnClickHeroDeck()
    {
        NetworkManager.Instance.m_gameNetClient.SetCurrentGameType(GameManager.GameType.Dungeon);
        LobbyMain.Instance.ShowHeroDeck();
    }
}
