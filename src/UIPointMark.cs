/*
 * Notification mark whose sprite is shown or hidden by a caller-supplied delegate, checked on
 * Start and on each enable. With no delegate, it keeps its current visibility.
 */
using UnityEngine;

public class UIPointMark : MonoBehaviour
{
	public delegate bool ToggleDelegate();

	[System.NonSerialized]
	public ToggleDelegate m_toggleDelegate = null;

	private UISprite m_sprite;

	void Awake()
	{
		m_sprite = GetComponent<UISprite>();
	}

	// Use this for initialization
	void Start()
	{
		Refresh();
	}

	void OnEnable()
	{
		Refresh();
	}

	void OnDisable()
	{
	}

	private void Refresh()
	{
		if (null == m_sprite)
		{
			m_sprite = GetComponent<UISprite>();
		}

		if (null == m_toggleDelegate)
		{
			return;
		}

		m_sprite.enabled = m_toggleDelegate();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
