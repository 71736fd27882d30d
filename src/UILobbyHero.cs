/*
 * Hero list panel. Clicking an icon that holds hero info selects that hero and opens its detail,
 * and disabling destroys every icon in the grid. Start begins a dungeon or a PvP attack, whichever
 * the deck was opened for, with the selected hero; with none selected it does nothing. Refresh
 * redraws each icon from its own stored data.
 */
using UnityEngine;

public class UILobbyHero : MonoBehaviour
{
    public UIGrid m_heroGrid;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
        // Deferred destruction keeps childCount fixed during the loop.
        for (int i = 0; i < m_heroGrid.transform.childCount; ++i)
        {
            GameObject.DestroyObject(m_heroGrid.transform.GetChild(i).gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Refresh()
    {
        for (int i = 0; i < m_heroGrid.transform.childCount; ++i)
        {
            UIHeroIconBig heroIconBig = m_heroGrid.GetChild(i).GetComponent<UIHeroIconBig>();
            if (heroIconBig == null)
            {
                continue;
            }
            // Passing an icon its own data back redraws it without any new input.
            heroIconBig.SetInfo(heroIconBig.m_heroData, heroIconBig.m_heroInfo);
        }
    }

    public void OnClickBackButton()
    {
        LobbyMain.Instance.PopPanelState();
    }

    public void OnClickStartButton()
    {
        GameNetClient client = NetworkManager.Instance.m_gameNetClient;
        if (client.m_selectedHeroInfo == null)
        {
            return;
        }

        switch (client.m_currentGameType)
        {
            case GameManager.GameType.Dungeon:
                client.RequestGameStart(new GameNetClient.RequestInfo(null));
                break;
            case GameManager.GameType.PvPOffence:
                client.RequestPvPStart(client.m_pvpInfo.m_currentPvPUserIndex);
                break;
        }
    }

    public void OnClickHeroIcon(UIHeroIconBig heroIcon)
    {
        if (heroIcon.m_heroInfo == null)
        {
            return;
        }

        NetworkManager.Instance.m_gameNetClient.SetSelectHeroInfo(heroIcon.m_heroInfo);
        LobbyMain.Instance.ShowHeroDetail(heroIcon.m_heroInfo);
    }
}
