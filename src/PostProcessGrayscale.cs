/*
 * Switches the PostEffectGrayscale component on and off along with this process; Update does no
 * work and always returns true.
 */
using UnityEngine;

public class PostProcessGrayscale : PostProcess {

	public override void OnEnable()
	{
		PostProcessManager.Instance.EnableComponent( "PostEffectGrayscale" );
	}

	public override void OnDisable()
	{
		PostProcessManager.Instance.DisableComponent( "PostEffectGrayscale" );
	}

	public override bool Update( float elpasedTime )
	{
		return true;
	}
}
