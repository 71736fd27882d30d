/*
 * Twirls the rendered image before each cull, handing the source and target textures from the
 * sibling PostEffectBase to ImageEffects.RenderDistortion, together with angle, center, radius and
 * a material built from m_shader in Start.
 */
using UnityEngine;

public class PostEffectTwirl : MonoBehaviour {
	public	Shader	m_shader;

	Material	m_material;
	PostEffectBase	m_postEffect;

	public Vector2	radius = new Vector2( 0.3f, 0.3f );
	public float	angle = 50.0f;
	public Vector2	center = new Vector2( 0.5f, 0.5f );
	
	void	Start()
	{
		m_material = new Material( m_shader );
		m_postEffect = GetComponent<PostEffectBase>();
	}
	
	void	OnPreCull()
	{
		RenderTexture	source = m_postEffect.GetSource();
		RenderTexture	target = m_postEffect.GetTarget();

		ImageEffects.RenderDistortion( m_material, source, target, angle, center, radius );
	}
}
