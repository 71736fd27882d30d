/*
 * Changes scenes and remembers, across them, which lobby panel was asked for, how
 * many games have been played and the community cafe's address. It lives on its own object that
 * survives scene loads and is created on first use.
 */
using System.Collections;
using UnityEngine;

public class SceneManager : MonoBehaviour
{
    public enum SceneType
    {
        Game,
        Lobby,
        GameLoading,
    }

    public enum LobbyType
    {
        Main,
        DungeonList,
        HeroDeck,
        PvP,
    }

    static SceneManager m_instance;
    public static SceneManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;
                if (m_instance == null)
                {
                    GameObject go = new GameObject("SceneManager", typeof(SceneManager));
                    m_instance = go.GetComponent<SceneManager>();
                }
            }

            return m_instance;
        }
    }

    public int m_gamePlayCount = 0;
    public string m_cafeAddress = "http://cafe.example.com/";

    public LobbyType m_lobbyType { get; protected set; }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The scene loads at the end of the frame; the lobby opens on the panel of lobbyType.
    /// </summary>
    public void ChangeScene(SceneType sceneType, LobbyType lobbyType)
    {
        m_lobbyType = lobbyType;

        if (sceneType == SceneType.Game)
        {
            StartCoroutine(LoadGameRoutine());
        }
        else
        {
            Application.LoadLevel(sceneType.ToString());
        }
    }

    /// <summary>The game scene is reached through the loading scene, shown for a second.</summary>
    IEnumerator LoadGameRoutine()
    {
        Application.LoadLevel(SceneType.GameLoading.ToString());
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(SceneType.Game.ToString());
    }
}
