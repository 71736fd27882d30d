/*
 * Switches the PostEffectSepiaTone component on and off along with this process; Update does no
 * work and always returns true.
 */
using UnityEngine;

public class PostProcessSepiaTone : PostProcess {
	public override void OnEnable()
	{
		PostProcessManager.Instance.EnableComponent( "PostEffectSepiaTone" );
	}

	public override void OnDisable()
	{
		PostProcessManager.Instance.DisableComponent( "PostEffectSepiaTone" );
	}

	public override bool Update( float elpasedTime )
	{
		return true;
	}
}
