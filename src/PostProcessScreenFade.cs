/*
 * Drives PostEffectScreenFade: each Update steps m_factor by elapsed time times m_speed, clamps it
 * to 0..1 and copies it with m_color into that component, which OnEnable must have fetched first.
 */
using UnityEngine;

public class PostProcessScreenFade : PostProcess {
	public Color				m_color = Color.black;
	public float				m_speed = 10.0f;

	public float				m_factor = 0.0f;

	PostEffectScreenFade		m_comp;

	public override void OnEnable()
	{
		PostProcessManager.Instance.EnableComponent( "PostEffectScreenFade" );
		m_comp = PostProcessManager.Instance.GetComponent( "PostEffectScreenFade" ) as PostEffectScreenFade;
	}

	public override void OnDisable()
	{
		PostProcessManager.Instance.DisableComponent( "PostEffectScreenFade" );
	}

	public override bool Update( float elpasedTime )
	{
		m_factor += elpasedTime * m_speed;

		if ( m_factor > 1.0f ) {
			m_factor = 1.0f;
		}
		// Only a negative m_speed gets here: 0.05 + 0.01 × -10 gives -0.05, which clamps to 0 and
		// returns false before the component is written.
		if ( m_factor < 0.0f ) {
			m_factor = 0.0f;
			return false;
		}

		m_comp.m_fadeColor = m_color;
		m_comp.m_fadeFactor = m_factor;

		return true;
	}
}
