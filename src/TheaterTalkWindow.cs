/*
 * Pairs the talk window with its portrait view. Enabling shows both and sets the ActorManager
 * frequency to 0. Disabling hides both and sets the frequency to 1, not to whatever it was before.
 */
using UnityEngine;

public class TheaterTalkWindow : TheaterObject {
	public TheaterTalkIllustBehaviour m_illust;
	public TheaterTalkWindowBehaviour m_window;

	public TheaterTalkWindow( TheaterTalkIllustBehaviour illust, TheaterTalkWindowBehaviour window ) {
		m_illust = illust;
		m_window = window;
	}

	public override void Init() {
		base.Init();
	}

	public override void Update() {
		base.Update();
	}

	public override void OnEnable() {
		base.OnEnable();

		m_window.gameObject.SetActive( true );
		m_illust.gameObject.SetActive( true );

		ActorManager.Instance.SetFrequency( 0 );
	}

	public override void OnDisable() {
		base.OnDisable();

		m_window.gameObject.SetActive( false );
		m_illust.gameObject.SetActive( false );

		ActorManager.Instance.SetFrequency( 1 );
	}
}
