/*
 * Closing cutscene for dungeon 1000, stage 1. After two dialogue lines the talk closes, play
 * frequency drops to 0 and the screen fades out to white. The cutscene then disables itself.
 */
using UnityEngine;
using System.Collections;

public class D1000_1_End : TheaterActionDungeon {
	public D1000_1_End() {
		m_dungeonID = 1000;
		m_stage = 1;
		m_playTiming = PlayTiming.End;
	}

	public override void Init() {
		base.Init();
	}

	public override IEnumerator Update() {
		ToggleGUI( false );

		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Right, "Hero10002", true, "버러지 같은 놈들..크크크\n\t\t\t이제 마지막 한놈 남았구나.." ) );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero2", true, "(입에 고인 피를 뱉으며)\n\t\t\t퉷~!! 마지막은 한 놈은 내가 아니고 니 놈이다!!\n\t\t\t드래곤 플래어!!!" ) );

		CloseTalk();

		SetPlayFrequency( 0.0f );
		FadeOut( true, Color.white, 0.8f );

		// The 1.4 second wait outlasts the 0.8 passed to FadeOut.
		yield return new WaitForSeconds( 1.4f );

		OnDisable();
	}

	public override void OnEnable() {
		base.OnEnable();
	}

	public override void OnDisable() {
		base.OnDisable();
	}
}
