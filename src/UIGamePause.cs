/*
 * While the pause panel is enabled, it freezes the game by setting the time scale to zero and
 * hides the joystick. Disabling the panel, by resume or by exit, restores both.
 */
using UnityEngine;

public class UIGamePause : MonoBehaviour
{
    public GameObject m_joystick;

	void Start()
    {
	
	}

    void OnEnable()
    {
		m_joystick.SetActive( false );
        Time.timeScale = 0f;
    }

    void OnDisable()
    {
		m_joystick.SetActive( true );
        Time.timeScale = 1f;
    }
	
	void Update()
    {
	
	}


    public void OnClickResumeButton()
    {
        gameObject.SetActive( false );
    }

    public void OnClickExitButton()
    {
        // The panel is deactivated first, so OnDisable has already reset the time scale to 1
        // before the stage is ended.
        gameObject.SetActive( false );
        GameManager.Instance.SetStageOver( );
    }
}
