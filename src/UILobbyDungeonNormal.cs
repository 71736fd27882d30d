/*
 * Pages through dungeon maps with left and right arrows. Enabling jumps to the client's current
 * page and shows only that map. Each arrow click fades the current map out and its neighbour in
 * over 0.3 s, then moves the page index. Refresh hides any arrow that would go out of range.
 */
using UnityEngine;
using GameServer;

public class UILobbyDungeonNormal : MonoBehaviour 
{
    public UIButton m_dungeonLeftButton;
    public UIButton m_dungeonRightButton;
    public GameObject[] m_mapList;

    int m_dungeonPage;
	// Use this for initialization
	void Start () 
    {
        OnEnable();
	}

    void OnEnable()
    {
        m_dungeonPage = NetworkManager.Instance.m_gameNetClient.m_dungeons.GetCurrentDungeonPage();
        // Clamped to the last map, so page 5 with three maps shows map 2.
        if (m_dungeonPage > m_mapList.Length - 1)
        {
            m_dungeonPage = m_mapList.Length - 1;
        }

        for (int i = 0; i < m_mapList.Length; ++i)
        {
            if (i == m_dungeonPage)
            {
                // Made opaque again in case an earlier fade left this map at zero alpha.
                m_mapList[i].GetComponent<UIWidget>().color = Color.white;
                m_mapList[i].SetActive(true);
            }
            else
            {
                m_mapList[i].SetActive(false);
            }
        }
        Refresh();
    }
	
    void Update()
    {
    }

    void Refresh()
    {
        if (m_dungeonPage > 0)
        {
            m_dungeonLeftButton.gameObject.SetActive(true);
        }
        else
        {
            m_dungeonLeftButton.gameObject.SetActive(false);
        }

        if (m_dungeonPage < m_mapList.Length - 1)
        {
            m_dungeonRightButton.gameObject.SetActive(true);
        }
        else
        {
            m_dungeonRightButton.gameObject.SetActive(false);
        }
    }

    public void OnClickDungeonLeftButton()
    {
        if (m_dungeonPage <= 0)
        {
            return;
        }
        // The outgoing map is reset to opaque so its fade starts from full. The incoming map is
        // activated at zero alpha and faded up.
        m_mapList[m_dungeonPage].GetComponent<UIWidget>().color = Color.white;
        TweenAlpha.Begin(m_mapList[m_dungeonPage], 0.3f, 0.0f);

        m_mapList[m_dungeonPage-1].SetActive(true);
        m_mapList[m_dungeonPage-1].GetComponent<UIWidget>().color = new Color(1, 1, 1, 0.0f);
        TweenAlpha.Begin(m_mapList[m_dungeonPage-1], 0.3f, 1.0f);

        m_dungeonPage -= 1;

        Refresh();
    }

    public void OnClickDungeonRightButton()
    {
        // Uses the same bound as Refresh uses for the right arrow, so clicks past the last map do
        // nothing.
        if (m_dungeonPage >= m_mapList.Length - 1)
        {
            return;
        }
        m_mapList[m_dungeonPage].GetComponent<UIWidget>().color = Color.white;
        TweenAlpha.Begin(m_mapList[m_dungeonPage], 0.3f, 0.0f);

        m_mapList[m_dungeonPage + 1].SetActive(true);
        m_mapList[m_dungeonPage + 1].GetComponent<UIWidget>().color = new Color(1, 1, 1, 0.0f);
        TweenAlpha.Begin(m_mapList[m_dungeonPage+1], 0.3f, 1.0f);

        m_dungeonPage += 1;

        Refresh();
    }
}
