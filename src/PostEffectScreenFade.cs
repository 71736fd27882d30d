/*
 * Tints the screen with a sprite that is shown only while this component is enabled; each
 * LateUpdate sets its colour to m_fadeColor with m_fadeFactor as alpha.
 */
using UnityEngine;

public class PostEffectScreenFade : MonoBehaviour {
	public UISprite	m_fadeSprite;

	public Color	m_fadeColor;
	public float	m_fadeFactor = 0.0f;

	void	Start()
	{
	}

	void	OnEnable()
	{
		m_fadeSprite.gameObject.SetActive( true );
	}

	void	OnDisable()
	{
		m_fadeSprite.gameObject.SetActive( false );
	}

	void	LateUpdate()
	{
		m_fadeSprite.color = new Color( m_fadeColor.r, m_fadeColor.g, m_fadeColor.b, m_fadeFactor );
	}
}
