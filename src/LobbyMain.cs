/*
 * The lobby's panels and the stack they are shown in. Each Show method hides the panel on top and
 * shows the new one above it, unless it is the one on top; PopPanelState, which the back buttons
 * call, goes back to the one below, and from the main panel it asks whether to leave the game. The lobby opens on the panel
 * SceneManager was asked for. The hero deck is filled with an icon per hero each time it is shown.
 * A hero bought with coins is shown on the hero get panel.
 */
using System.Collections.Generic;
using GameServer;
using UnityEngine;

public class LobbyMain : MonoBehaviour
{
    static LobbyMain m_instance;
    public static LobbyMain Instance
    {
        get
        {
            return m_instance;
        }
    }

    public GameObject m_mainPanel;
    public UILobbyDungeonNormal m_dungeonListPanel;
    public UILobbuDungeonDetail m_dungeonDetailPanel;
    public UILobbyHero m_heroDeckPanel;
    public UILobbyHeroDetail m_heroDetailPanel;
    public UILobbyInventory m_inventoryPanel;
    public GameObject m_missionPanel;
    public UILobbyPvPMain m_pvpPanel;
    public UILobbySideBarPanel m_sideBarPanel;
    public UILobbyExitMessageBox m_exitMessageBox;
    public UILobbyHeroGet m_heroGetPanel;

    Stack<GameObject> m_panelStack = new Stack<GameObject>();

    void Awake()
    {
        m_instance = this;
        m_panelStack.Push(m_mainPanel);
    }

    void Start()
    {
        m_missionPanel.SetActive(false);
        m_sideBarPanel.gameObject.SetActive(true);

        switch (SceneManager.Instance.m_lobbyType)
        {
            case SceneManager.LobbyType.DungeonList:
                ShowDungeonList();
                break;
            case SceneManager.LobbyType.HeroDeck:
                ShowDungeonList();
                ShowHeroDeck();
                break;
            case SceneManager.LobbyType.PvP:
                ShowPvP();
                break;
        }
    }

    void ShowPanel(GameObject panel)
    {
        if (m_panelStack.Peek() == panel)
            return;

        m_panelStack.Peek().SetActive(false);
        m_panelStack.Push(panel);
        panel.SetActive(true);
        OnShowPanel(panel);
    }

    void OnShowPanel(GameObject panel)
    {
        if (panel != m_heroDeckPanel.gameObject)
            return;

        foreach (HeroInfo heroInfo in NetworkManager.Instance.m_gameNetClient.m_heros.GetHeroList())
        {
            GameObject go = Object.Instantiate(Resources.Load("UI/Common/HeroIconBig")) as GameObject;
            go.transform.parent = m_heroDeckPanel.m_heroGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            UIHeroIconBig heroIcon = go.GetComponent<UIHeroIconBig>();
            heroIcon.SetInfo(heroInfo.m_heroData, heroInfo);
            go.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(() => m_heroDeckPanel.OnClickHeroIcon(heroIcon)));
        }
        m_heroDeckPanel.m_heroGrid.Reposition();
    }

    public void PopPanelState()
    {
        if (m_panelStack.Count <= 1)
        {
            m_exitMessageBox.gameObject.SetActive(true);
            return;
        }

        m_panelStack.Pop().SetActive(false);
        m_panelStack.Peek().SetActive(true);
        OnShowPanel(m_panelStack.Peek());
    }

    public void ShowDungeonList()
    {
        ShowPanel(m_dungeonListPanel.gameObject);
    }

    public void ShowDungeonDetail()
    {
        ShowPanel(m_dungeonDetailPanel.gameObject);
    }

    public void ShowHeroDeck()
    {
        ShowPanel(m_heroDeckPanel.gameObject);
    }

    public void ShowHeroDetail(HeroInfo heroInfo)
    {
        m_heroDetailPanel.SetInfo(heroInfo);
        ShowPanel(m_heroDetailPanel.gameObject);
    }

    public void ShowInventory()
    {
        ShowPanel(m_inventoryPanel.gameObject);
    }

    public void ShowMission()
    {
        ShowPanel(m_missionPanel);
    }

    public void ShowPvP()
    {
        ShowPanel(m_pvpPanel.gameObject);
    }

    /// <summary>Buys the hero with coins; the new hero is shown on the hero get panel.</summary>
    public void BuyHero(int heroID)
    {
        NetworkManager.Instance.m_gameNetClient.RequestHeroBuy(new GameNetClient.RequestInfo(OnHeroBuy), (ushort)heroID);
    }

    void OnHeroBuy(VallaDor.ReceivePacket receivePacket)
    {
        GameNetClient client = NetworkManager.Instance.m_gameNetClient;
        NetErrorDefine result = (NetErrorDefine)receivePacket.ReadByte();
        switch (result)
        {
            case NetErrorDefine.Success:
                {
                    bool inserted = false;
                    HeroInfo heroInfo = client.m_heros.Insert(receivePacket.ReadUInt16(), ref inserted);
                    client.m_playerInfo.SetCoin(receivePacket.ReadInt64());

                    m_heroGetPanel.m_heroInfo = heroInfo;
                    ShowPanel(m_heroGetPanel.gameObject);
                }
                break;

            case NetErrorDefine.NotEnoughCoin:
                MsgManager.Instance.ShowMessageBox("코인이 부족합니다.", false);
                break;

            default:
                MsgManager.Instance.ShowMessageBox("구입할 수 없는 영웅입니다.", false);
                break;
        }
    }
}
