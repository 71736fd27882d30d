/*
 * Fills the victory screen on enable from the network client's dungeon result: the player level,
 * coin and experience counters, and the win sound in place of the music. A coroutine then reveals
 * the stars before the back light and inner window. Both buttons return to the lobby scene, one at
 * the dungeon list and one at the hero deck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameServer;

public class UIGameWin : MonoBehaviour {
    public UISprite[] m_star;
    public UILabel m_levelLabel;
    public UINumberCounter m_coinLabel;
    public UINumberCounter m_expLabel;
    public UIGrid m_heroGrid;
    public UIGrid m_itemGrid;
    public GameObject m_innerWindow;
    public DungeonResultInfo m_dungeonResultInfo;
    public GameObject m_backLight;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        m_dungeonResultInfo = NetworkManager.Instance.m_gameNetClient.m_dungeonResultInfo;

        m_levelLabel.text = NetworkManager.Instance.m_gameNetClient.m_playerInfo.m_level.ToString();

        m_coinLabel.SetNumber((int)m_dungeonResultInfo.m_coin);
        m_expLabel.SetNumber((int)m_dungeonResultInfo.m_exp);

        m_itemGrid.Reposition();

        SoundManager.Instance.StopBGM();
        SoundManager.Instance.PlaySound("ui_you_win");

        StartCoroutine(EnableCoroutine());
    }

    IEnumerator EnableCoroutine()
    {
        yield return new WaitForSeconds(1.0f);

        // Read again after the one-second wait, so the stars follow the result the client holds at
        // that point.
        m_dungeonResultInfo = NetworkManager.Instance.m_gameNetClient.m_dungeonResultInfo;

        // Stars 1 and 2 come first, then star 0, and star i shows only when i is below the clear
        // level. So a level of 2 lights stars 0 and 1 and leaves 2 hidden. Each step waits 0.3 s
        // whether a star is shown or not, so the inner window opens 2.2 s after enabling.
        for (byte i = 1; i < 3; ++i)
        {
            if (i < m_dungeonResultInfo.m_clearLevel)
            {
                m_star[i].gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
        }
        for (byte i = 0; i < 1; ++i)
        {
            if (i < m_dungeonResultInfo.m_clearLevel)
            {
                m_star[i].gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
        }

        m_backLight.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        m_innerWindow.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void OnClickedExitButton()
    {
        SceneManager.Instance.ChangeScene(SceneManager.SceneType.Lobby, SceneManager.LobbyType.DungeonList);
    }

    public void OnClickedReplayButton()
    {
        SceneManager.Instance.ChangeScene(SceneManager.SceneType.Lobby, SceneManager.LobbyType.HeroDeck);
    }
}
