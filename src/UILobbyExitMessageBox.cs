/*
 * Exit dialog. OK ends the IGAWorks session and quits after the ending ad. Cancel hides the dialog. Invite hides it,
 * logs an Adbrix retention event and opens the cafe address held by SceneManager.
 */
using UnityEngine;

public class UILobbyExitMessageBox : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	}

    void OnDisable()
    {
    }

    public void Init()
    {
    }

    public void OnClickOKButton()
    {
        IgaworksUnityPluginAOS.Common.endSession();

        AdManager.Instance.ShowEndingInterstitial();
    }

    public void OnClickCancelButton()
    {
        gameObject.SetActive(false);
    }

    public void OnClickInviteButton()
    {
        gameObject.SetActive(false);
        
        IgaworksUnityPluginAOS.Adbrix.retention("openCafe");
        
        Application.OpenURL(SceneManager.Instance.m_cafeAddress);
    }
}
