/*
 * Slides a panel from off screen into its authored position when it becomes active, and back out
 * before hiding it after Close. Awake picks the offset from m_direction and stores the
 * destination, and OnEnable jumps the panel to the offset. LateUpdate eases it along a shared 0.2
 * second curve and invalidates the NGUI rect after each move.
 */
using UnityEngine;

public class UISlideShow : MonoBehaviour
{
	float m_duration = 0.2f;	
	
	AnimationCurve animationCurve = new AnimationCurve(
		new Keyframe(0f, 0f, 0.1f, 0f), 
		new Keyframe(0.4f, 0.7f, 0.00f, 0.00f), 
		new Keyframe(0.55f, 0.8f, 0.00f, 0.00f), 
		new Keyframe(0.7f, 1.01f, 0.00f, 0.00f), 
		new Keyframe(1.00f, 1.00f, 0.00f, 0.00f));	
	
	float m_movePos = -768f;	// UP
	public enum Direction
	{
		Up,
		Down,
		Left,
		Right,
	}
	public Direction m_direction;
	
	enum State
	{
		None,
		Enable,
		Disable,
	}
	
	State m_state;
	float m_elapsedTime;
	
	Vector3 m_destPos;
	UIRect mRect;
	
	
	void Awake()
	{
		// The offset is fixed here from the direction set at load. Up starts the panel 768 units
		// below its destination, and Left starts it 1024 units to the right.
		switch(m_direction)
		{
		case Direction.Up:
			m_movePos = - 768f;
			break;
		case Direction.Down:
			m_movePos = 768f;
			break;
		case Direction.Left:
			m_movePos = 1024f;
			break;
		case Direction.Right:
			m_movePos = - 1024f;
			break;
		}
		
		// A UIRect on the same object is required, since every move calls Invalidate on it.
		mRect = GetComponent<UIRect>();
		
		m_destPos = gameObject.transform.localPosition;
		m_state = State.Enable;
		
		
		m_elapsedTime = 0;
	}
	
	void OnEnable() 
	{
		m_state = State.Enable;
		m_elapsedTime = 0;
		
		if(m_direction == Direction.Up || m_direction == Direction.Down)
		{
			gameObject.transform.localPosition = m_destPos + Vector3.up * m_movePos;
		}
		else
		{
			gameObject.transform.localPosition = m_destPos + Vector3.right * m_movePos;			
		}
		
		mRect.Invalidate(true);
		
		firstEnable = true;
	}
	
	void OnDisable() 
	{
	}
	
	bool firstEnable;
	
	void LateUpdate() 
	{
		if(firstEnable)
		{
			firstEnable  = false;
			return;

		}
		
		m_elapsedTime += Time.deltaTime;
		
		if (m_state == State.Enable)
		{
			float val = animationCurve.Evaluate(m_elapsedTime / m_duration);
			if(m_direction == Direction.Up || m_direction == Direction.Down)
			{
				// The offset shrinks as the curve rises. At half the duration val lies between 0.7
				// and 0.8, so less than a third of the offset is left. At 0.7 the curve reaches
				// 1.01, which briefly carries the panel past its destination.
				gameObject.transform.localPosition = m_destPos + new Vector3(0, 1 - val, 0) * m_movePos;
			}
			else
			{
				gameObject.transform.localPosition = m_destPos + new Vector3(1 - val, 0, 0) * m_movePos;
			}
			mRect.Invalidate(true);
		}
		else if (m_state == State.Disable)
		{
			float val = animationCurve.Evaluate((m_duration - m_elapsedTime)/ m_duration);		
			if(m_direction == Direction.Up || m_direction == Direction.Down)
			{
				gameObject.transform.localPosition = m_destPos + new Vector3(0, 1 - val, 0) * m_movePos;
			}
			else
			{
				gameObject.transform.localPosition = m_destPos + new Vector3(1 - val, 0, 0) * m_movePos;
			}
			mRect.Invalidate(true);
		}
		
		if(m_state != State.None && m_elapsedTime > m_duration)
		{
			m_elapsedTime = m_duration;
			
			if(m_state == State.Disable)
			{
				gameObject.SetActive(false);
			}
			else if(m_state == State.Enable)
			{
				gameObject.transform.localPosition = m_destPos;
				mRect.Invalidate(true);
			}
			m_state = State.None;
		}
	}

	
	public void Close()
	{
		m_elapsedTime = 0;
		m_state = State.Disable;
	}
}
