/*
 * Switches the PostEffectMotionBlur component on and off along with this process; Update does no
 * work and always returns true.
 */
using UnityEngine;

public class PostProcessMotionBlur : PostProcess {
	public override void OnEnable()
	{
		PostProcessManager.Instance.EnableComponent( "PostEffectMotionBlur" );
	}

	public override void OnDisable()
	{
		PostProcessManager.Instance.DisableComponent( "PostEffectMotionBlur" );
	}

	public override bool Update( float elpasedTime )
	{
		return true;
	}
}
