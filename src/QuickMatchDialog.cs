/*
 * Quick-match dialog that animates "Searching user" with zero to three trailing dots while it is
 * active, and hides itself through its close button.
 */
using UnityEngine;

public class QuickMatchDialog : MonoBehaviour 
{
	public GameObject m_messageLabel;

	float	m_remainUpdateTime = 0.0f;
	int		m_searchCount = 0;
	
	void Awake()
	{
		// Awake hides the dialog, so it stays hidden until QuickMatchButton enables it.
		gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// The timer starts at 0, so the first active frame shows the text at once with no dots.
		m_remainUpdateTime -= Time.deltaTime;
		if(m_remainUpdateTime <= 0.0f)
		{
			UILabel messageLabel = m_messageLabel.GetComponent<UILabel>();
			if(messageLabel != null)
			{
				messageLabel.text = "Searching user";
				for(int i = 0;i < m_searchCount; ++i)
					messageLabel.text += ".";
			}
			
			// The counter cycles 0, 1, 2, 3, 0, so the dots run from none to three. The timer and
			// counter persist while the dialog is hidden, and reopening it continues from where it
			// stopped.
			++m_searchCount;
			if(m_searchCount > 3)
				m_searchCount = 0;
			
			// Adding 0.5 rather than resetting the timer keeps the steps half a second apart on
			// average, even when a frame overshoots.
			m_remainUpdateTime += 0.5f;
		}
	}

	void OnClickCloseButton()
	{
		gameObject.SetActive(false);
	}
}
