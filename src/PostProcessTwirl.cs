/*
 * Animates PostEffectTwirl: enabling resets m_angle to 0, then each Update adds elapsed time times
 * m_speed and writes it to the component's angle, so at speed 10 the angle reaches 10 after one
 * second.
 */
using UnityEngine;

public class PostProcessTwirl : PostProcess {
	public float				m_speed = 10.0f;

	PostEffectTwirl				m_comp;
	
	float						m_angle = 0.0f;

	public override void OnEnable()
	{
		PostProcessManager.Instance.EnableComponent( "PostEffectTwirl" );
		m_comp = PostProcessManager.Instance.GetComponent( "PostEffectTwirl" ) as PostEffectTwirl;

		m_angle = 0.0f;
	}
	
	public override void OnDisable()
	{
		PostProcessManager.Instance.DisableComponent( "PostEffectTwirl" );
	}

	public override bool Update( float elpasedTime )
	{
		m_angle += elpasedTime * m_speed;

		m_comp.angle = m_angle;

		return true;
	}
}
