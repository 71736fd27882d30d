/*
 * Pop-in effect: each time the object is enabled, it scales from 80% of its starting scale,
 * overshoots to 103% and settles at full size over 0.2 seconds. It does this by sampling a curve
 * at elapsed time over duration.
 */
using UnityEngine;

[AddComponentMenu("ProjectT/UI/Util/UIEffectPop")]
public class UIEffectPop : MonoBehaviour
{
	enum State
	{
		None,
		Enable,
		Disable,
	}

	private State m_state;

	private float m_elapsedTime;
	private float m_duration = 0.2f;

	AnimationCurve animationCurve = new AnimationCurve(new Keyframe[] { new Keyframe(0.0f, 0.8f), new Keyframe(0.395f, 1.03f), new Keyframe(0.525f, 0.97f), new Keyframe(0.758f, 1.0f), new Keyframe(1.0f, 1.0f) });
	private Vector3 m_destScale;

	// Use this for initialization
	void Start()
	{
		// The scale seen at Start is the full size used by every later pop.
		m_destScale = gameObject.transform.localScale;

		m_state = State.Enable;
		m_elapsedTime = 0.01f;
	}

	void OnEnable()
	{
		m_state = State.Enable;
		m_elapsedTime = 0.01f;
	}

	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update()
	{
		if (m_state == State.Enable)
		{
			float scale = animationCurve.Evaluate(m_elapsedTime / m_duration);
			gameObject.transform.localScale = m_destScale * scale;
		}

		if (m_state != State.None)
		{
			m_elapsedTime += Time.deltaTime;

			if (m_elapsedTime > m_duration)
			{
				m_elapsedTime = m_duration;
				m_state = State.None;
			}
		}
	}
}
