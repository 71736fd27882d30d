/*
 * Scales a dialog up from near zero to its authored size when it becomes active, and shrinks it
 * before hiding it after OnCloseDialog. Awake stores the target scale and OnEnable collapses x and
 * y. LateUpdate then follows one shared curve over 0.2 seconds, and at the end snaps to the target
 * or deactivates the object.
 */
using UnityEngine;

public class UIPopShow : MonoBehaviour
{
	float m_duration = 0.2f;

	AnimationCurve animationCurve = new AnimationCurve(
			new Keyframe(0.10f, 0.80f, 0.10f, 0.00f), 
			new Keyframe(0.395f, 1.03f, 0.00f, 0.00f), 
			new Keyframe(0.525f, 0.97f, 0.00f, 0.00f), 
			new Keyframe(0.758f, 1.00f, 0.00f, 0.00f), 
			new Keyframe(1.00f, 1.00f, 0.00f, 0.00f));

	
	enum State
	{
		None,
		Enable,
		Disable,
	}
	
	State m_state;
	float m_elapsedTime;
	
	Vector3 m_destScale;
	
	void Awake()
	{
		m_destScale = gameObject.transform.localScale;
		m_state = State.Enable;
		m_elapsedTime = 0.01f;
	}
	
	void OnEnable() 
	{
		m_state = State.Enable;
		m_elapsedTime = 0.01f;
		
		gameObject.transform.localScale = new Vector3(0.01f,0.01f,m_destScale.z);
		
		firstEnable = true;
	}
	
	void OnDisable() 
	{
	}
	
	bool firstEnable;
	
	void LateUpdate() 
	{
		// Skipped once after enabling, so the collapsed scale shows for a frame before time starts
		// counting.
		if(firstEnable)
		{
			firstEnable  = false;
			return;
		}
		
		m_elapsedTime += Time.deltaTime;
		
		if (m_state == State.Enable)
		{
			float val = animationCurve.Evaluate(m_elapsedTime / m_duration);
			gameObject.transform.localScale = new Vector3(m_destScale.x * val, m_destScale.y * val, m_destScale.z);
		}
		else if (m_state == State.Disable)
		{
			// Runs the curve backwards: at 0.01 seconds the input is 0.95, near full size, and it
			// falls toward 0 as elapsed time reaches 0.2.
			float val = animationCurve.Evaluate((m_duration - m_elapsedTime)/ m_duration);
			gameObject.transform.localScale = new Vector3(m_destScale.x * val, m_destScale.y * val, m_destScale.z);			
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
				gameObject.transform.localScale = m_destScale;
			}
			m_state = State.None;
		}
	}
	
	public void OnCloseDialog()
	{
		m_elapsedTime = 0.01f;
		m_state = State.Disable;
	}
}
