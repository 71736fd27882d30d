/*
 * Label that counts up or down toward a target: SetValue sets the target, Update steps the shown
 * value each frame, and Set formats it as a number, a thousands-separated amount or value/max.
 * SetValueForce jumps straight to the value.
 */
using UnityEngine;
using System;

public class UICountingNumLabel : MonoBehaviour
{
	public enum Type
	{
		Number,
		Money,
		MaxNumber,
	}

	private const int m_step = 10;
	public Type m_type = Type.Number;
	
	private int m_currentValue = 0;

	private UILabel m_label = null;

	public int m_value
	{
		get;
		protected set;
	}

	public int m_maxValue
	{
		get;
		protected set;
	}


	// Use this for initialization
	void Awake()
	{
		m_label = GetComponent<UILabel>();
	}

	// Use this for initialization
	void Start()
	{
		m_label.text = m_currentValue.ToString();
	}

	// Update is called once per frame
	void Update()
	{

		if (m_value != m_currentValue)
		{
			// The step is a twentieth of the gap, at least 10: from 0 to 100 it shows 10, 20 ...
			// 90, then the gap of 10 divides to 0 and it snaps to 100.
			int changeValue = (m_value - m_currentValue) / 20;

			if (Math.Abs(changeValue) < m_step)
			{
				changeValue = Math.Sign(changeValue) * m_step;
			}

			if (changeValue == 0)
			{
				m_currentValue = m_value;
			}
			else
			{
				m_currentValue += changeValue;
			}

			Set(m_currentValue);
		}
	}

	private void Set(int value)
	{
		if (m_type == Type.Money)
		{
			m_label.text = string.Format("{0:N0}", value);
		}
		else if (m_type == Type.MaxNumber)
		{
			m_label.text = string.Format("{0}/{1}", value, m_maxValue);
		}
		else
		{
			m_label.text = value.ToString();
		}
	}

	public void SetMaxValue(int maxValue)
	{
		m_maxValue = maxValue;
	}

	public void SetValue(int value)
	{
		m_value = value;
		if (m_currentValue == m_value)
		{
			Set(m_currentValue);
		}
	}

	public void SetValueForce(int value)
	{
		m_value = value;
		m_currentValue = value;
		Set(m_currentValue);
	}


}
