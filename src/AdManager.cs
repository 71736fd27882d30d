/*
 * Persists across scenes and gates full-screen ads for the retry and exit flows. When the screen
 * width is under 1024, no ad is requested and the game changes straight to the Game scene or
 * quits. Otherwise it shows the loading indicator and asks the Tnk plugin to prepare an ad for the
 * named handler.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
	static private AdManager	m_instance = null;
	/// <summary>
	/// Only searches the scene; unlike ActorManager it never creates an instance, so it is null
	/// when none exists.
	/// </summary>
	static public AdManager Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = (AdManager)FindObjectOfType(typeof(AdManager));
			}
			
			return m_instance;
		}
	}

	private bool m_possibleInterstitial = true;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		if (Screen.currentResolution.width < 1024)
		{
			m_possibleInterstitial = false;
		}
    }
    
    // Update is called once per frame
    void Update ()
    {
		// Back on Android arrives as Escape; it goes to the plugin only while an interstitial is
		// visible.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			if(TnkAd.Plugin.Instance.isInterstitialAdVisible()) 
			{
				TnkAd.Plugin.Instance.onBackPressed();
			}
		}
	}

	public void ShowBottomBanner()
	{
	}

	public void HideBanner()
	{
	}

	public void ShowPopBanner()
	{
	}

	void OnApplicationPause(bool pause) 
	{
    }

	public void ShowRetryInterstitial()
	{
		if(m_possibleInterstitial == true)
		{
			MsgManager.Instance.ShowLoadingIndicator(true);
			TnkAd.Plugin.Instance.prepareInterstitialAd("retry", "TNKRetryHandler");
		}
		else
		{
			SceneManager.Instance.ChangeScene(SceneManager.SceneType.Game, SceneManager.LobbyType.Main);
		}
	}

	public void ShowEndingInterstitial()
	{
		if(m_possibleInterstitial == true)
		{
			MsgManager.Instance.ShowLoadingIndicator(true);
			TnkAd.Plugin.Instance.prepareInterstitialAd("ending", "TNKEndingHandler");
		}
		else
		{
			Application.Quit();
		}
	}

	public void HandleReceivedInterstitial(string platform)
	{
		print("Received Interstitial Ad : ");
		print(platform);
	}
	public void HandleFailedToReceiveInterstitial()
	{
		print("Failed Interstitial Ad");
	}
	public void HandleDismissedInterstitial()
	{
		print("Closed Interstitial Ad");
	}
}
