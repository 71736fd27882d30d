/*
 * Tip box that, each time it is enabled, shows m_text at full opacity, holds it for two seconds,
 * fades out in about 25 steps of 0.02 seconds and then deactivates itself.
 */
using System.Collections;
using UnityEngine;


public class UITipBox : MonoBehaviour
{
	public UISprite m_bg;
	public UILabel m_label;

	[HideInInspector]
	public string m_text;

	void Start()
	{
	}

	void Update()
	{
	}

	void OnEnable()
	{
		m_bg.color = Color.white;
		m_label.color = Color.white;

		m_label.text = m_text;

		StartCoroutine(Disappear());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator Disappear()
	{
		yield return new WaitForSeconds(2f);

		Color c = Color.white;
		for (float i = 1; i > 0; i -= 0.04f)
		{
			c.a = i;
			m_bg.color = c;
			m_label.color = c;
			yield return new WaitForSeconds(0.02f);
		}

		c.a = 0;
		m_bg.color = c;
		m_label.color = c;

		gameObject.SetActive(false);
	}

	public void ShowTip(string tip)
	{
		// Turning the box off first stops a running fade through OnDisable, so a new tip restarts
		// the timer.
		if (gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
		m_text = tip;
		gameObject.SetActive(true);
	}
}
