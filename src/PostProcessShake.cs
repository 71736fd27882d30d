/*
 * On enable, switches PostEffectShake on and hands it m_size and m_time once, so later edits to
 * these fields reach the component only at the next enable; Update always returns true.
 */
using UnityEngine;

public class PostProcessShake : PostProcess {
	public float	m_size = 10.0f;
	public float	m_time;

	PostEffectShake	m_comp;
	
	public override void OnEnable()
	{
		PostProcessManager.Instance.EnableComponent( "PostEffectShake" );
		m_comp = PostProcessManager.Instance.GetComponent( "PostEffectShake" ) as PostEffectShake;
		m_comp.m_shakeSize = m_size;
		m_comp.m_shakeTime = m_time;
	}
	
	public override void OnDisable()
	{
		PostProcessManager.Instance.DisableComponent( "PostEffectShake" );
	}
	
	public override bool Update( float elpasedTime )
	{
		return true;
	}
}
