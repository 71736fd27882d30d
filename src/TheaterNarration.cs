/*
 * Wraps the narration view. Enabling shows it and sets the ActorManager frequency to 0, and
 * disabling hides it and sets the frequency to 1.
 */
using UnityEngine;

public class TheaterNarration : TheaterObject {
	public TheaterNarrationBehaviour m_narration;

	public TheaterNarration( TheaterNarrationBehaviour narration ) {
		m_narration = narration;
	}

	public override void Init() {
		base.Init();
	}

	public override void Update() {
		base.Update();
	}

	public override void OnEnable() {
		base.OnEnable();

		m_narration.gameObject.SetActive( true );
		ActorManager.Instance.SetFrequency( 0 );
	}

	public override void OnDisable() {
		base.OnDisable();

		m_narration.gameObject.SetActive( false );
		// Sets 1 outright rather than restoring any earlier value.
		ActorManager.Instance.SetFrequency( 1 );
	}
}
