/*
 * Holds the in-game panels and switches between them, reached by other scripts through the static
 * instance. Each Show method hides the game panel and enables one end-of-match panel. That panel's
 * own OnEnable then starts its sound or its server request.
 */
using UnityEngine;

public class UIGameMain : MonoBehaviour
{
    static UIGameMain m_instance = null;
    public static UIGameMain Instance
    {
        get
        {
            return m_instance;
        }
    }
    
    public UIGame m_gamePanel;
    public UIGameResult m_resultPanel;
	public UIGameWin m_winPanel;
	public UIGameLose m_losePanel;
	
	public UIGamePvPWin m_pvpWinPanel;
	public UIGamePvPLose m_pvpLosePanel;
	
	public UIGameShop m_gameShopPanel;


	// Use this for initialization
	void Awake()
    {
        // Set in Awake so that Start and later calls from other objects find it; if there are
        // several instances, the last one to wake is the one returned.
        m_instance = this;
	}
	
	// Use this for initialization
	void Start()
    {
	    
	}
	
	// Update is called once per frame
	void Update()
    {
	    
	}

    public void ShowResult()
    {
		// Only the result screen also hides the shop panel.
		m_gameShopPanel.gameObject.SetActive( false );
        m_gamePanel.gameObject.SetActive( false );
        m_resultPanel.gameObject.SetActive( true );
    }

    public void ShowWin( )
    {
        m_gamePanel.gameObject.SetActive( false );
        m_winPanel.gameObject.SetActive( true );
    }

    public void ShowLose( )
    {
        m_gamePanel.gameObject.SetActive( false );
        m_losePanel.gameObject.SetActive( true );
    }
	
	public void ShowPvPWin( )
    {
        m_gamePanel.gameObject.SetActive( false );
        m_pvpWinPanel.gameObject.SetActive( true );
	}
	
	public void ShowPvPLose( )
    {
        m_gamePanel.gameObject.SetActive( false );
        m_pvpLosePanel.gameObject.SetActive( true );
	}
}
