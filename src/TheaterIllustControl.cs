/*
 * Holds the sprite renderer for a cutscene illustration and mirrors it horizontally through the
 * sign of its local X scale.
 */
using System;
using UnityEngine;

public class TheaterIllustControl : MonoBehaviour
{
	public SpriteRenderer m_illust;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Setting keeps the X scale's magnitude and only changes its sign.
	/// </summary>
	public bool flip
	{
		get
		{
			return m_illust.transform.localScale.x < 0 ? true : false;
		}
		set
		{
			m_illust.transform.localScale =
				new Vector3(value == true ? -Math.Abs(m_illust.transform.localScale.x) : Math.Abs(m_illust.transform.localScale.x),
					m_illust.transform.localScale.y,
					m_illust.transform.localScale.z);
		}
	}

	public void PlayAnimation(string name)
	{
	}
}
