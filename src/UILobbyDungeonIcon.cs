/*
 * Draws one dungeon button on the map from the player's progress. It shows locked art when the
 * client has no info for the dungeon, a highlight when it is unlocked but not cleared, and one
 * star per clear level otherwise. Awake takes the dungeon and art type IDs from the object and
 * sprite names. Clicking an unlocked icon records the selection and opens the detail panel.
 */
using UnityEngine;
using GameServer;

public class UILobbyDungeonIcon : MonoBehaviour
{
    public ushort m_dungeonID;
    public UIGrid m_starGrid;
    public UISprite m_starBack;
    public UISprite m_light;

    UISprite m_dungeonSprite;
    int m_typeID;

    void Awake()
    {
        m_dungeonSprite = GetComponent<UISprite>();

        // An object named DungeonIcon12 gives ID 12. ushort.Parse throws if anything other than
        // digits remains.
        string name = gameObject.name.Replace("DungeonIcon", string.Empty);
        m_dungeonID = ushort.Parse(name);

        // Awake runs once, before OnEnable rewrites the sprite name, so this parses the name set
        // in the scene (stage_type3 gives 3) rather than a _locked form.
        name = m_dungeonSprite.spriteName.Replace("stage_type", string.Empty);
        m_typeID = int.Parse(name);
    }

	// Use this for initialization
	void Start () 
    {
	}

    void OnEnable()
    {
        DungeonInfo dungeonInfo = NetworkManager.Instance.m_gameNetClient.m_dungeons.GetInfo(m_dungeonID);

        if (dungeonInfo == null)
        {
            m_dungeonSprite.spriteName = string.Format("stage_type{0}_locked", m_typeID);
            m_starBack.gameObject.SetActive(false);
            m_starGrid.gameObject.SetActive(false);
            m_light.gameObject.SetActive(false);
        }
        else
        {
            m_dungeonSprite.spriteName = string.Format("stage_type{0}", m_typeID);

            if (dungeonInfo.m_clear_level == 0)
            {
                m_starBack.gameObject.SetActive(false);
                m_starGrid.gameObject.SetActive(false);
                m_light.gameObject.SetActive(true);
            }
            else
            {
                m_starBack.gameObject.SetActive(true);
                m_starGrid.gameObject.SetActive(true);
                m_light.gameObject.SetActive(false);

                for (int i = 0; i < m_starGrid.transform.childCount; ++i)
                {
                    Transform star = m_starGrid.transform.GetChild(i);

                    // Shows the first clear_level children, so level 2 with three stars lights
                    // children 0 and 1.
                    if (i < dungeonInfo.m_clear_level)
                    {
                        star.gameObject.SetActive(true);
                    }
                    else
                    {
                        star.gameObject.SetActive(false);
                    }
                }
                m_starGrid.Reposition();
            }
        }
    }

    void OnClick()
    {
        DungeonInfo dungeonInfo = NetworkManager.Instance.m_gameNetClient.m_dungeons.GetInfo(m_dungeonID);
        if (dungeonInfo == null)
        {
            return;
        }

        // Must come before ShowDungeonDetail, because the detail panel reads this selection when
        // it is enabled.
        NetworkManager.Instance.m_gameNetClient.SetSelectDungeon(dungeonInfo);

        LobbyMain.Instance.ShowDungeonDetail();
    }

	// Update is called once per frame
	void Update () 
    {
	}
}
