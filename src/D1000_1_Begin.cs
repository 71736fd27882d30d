/*
 * Opening cutscene for dungeon 1000, stage 1. With the GUI hidden and the screen held black, it
 * plays narration lines and fades in. It then runs a hero and enemy dialogue, restores play
 * frequency to 1 and disables itself.
 */
using UnityEngine;
using System.Collections;

public class D1000_1_Begin : TheaterActionDungeon {
	/// <summary>
	/// These values make Check match only dungeon 1000, stage 1, Begin.
	/// </summary>
	public D1000_1_Begin() {
		m_dungeonID = 1000;
		m_stage = 1;
		m_playTiming = PlayTiming.Begin;
	}

	public override void Init() {
		base.Init ();
	}

	public override IEnumerator Update() {
		ToggleGUI( false );
		SetPlayFrequency( 5 );
		SetColor( true, Color.black );

		yield return new WaitForSeconds( 0.5f );
		// Each yield on StartCoroutine waits for that narration or talk to finish before the next
		// step.
		yield return StartCoroutine( Narration( Color.white, "nimbleforge presents" ) );
		yield return new WaitForSeconds( 1.0f );
		yield return StartCoroutine( Narration( Color.white, "이 이야기는 누구보다 강했던 한 명의 용사와" ) );
		yield return StartCoroutine( Narration( Color.white, "그의 친구들에 관한 이야기 입니다." ) );
		// The two back-to-back 2 second waits give a 4 second pause.
		yield return new WaitForSeconds( 2.0f );
		yield return new WaitForSeconds( 2.0f );
		yield return StartCoroutine( Narration( Color.yellow, "14대 마왕과의 대 전투" ) );
		yield return new WaitForSeconds( 2.0f );
		FadeIn( true, Color.black, 1.0f );

		yield return new WaitForSeconds( 2.0f );
		// Any open talk is closed before the dialogue starts.
		CloseTalk();

		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero2", true, "(머리에 흐르는 피를 닦으며)\n\t\t\t헉헉헉...\n\t\t\t이.. 이 놈.. 용서하지 않겠다.." ) );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero5", true, "(어금니를 꽉 깨물며)\n\t\t\t방금 공격으로 우리 파티의 마법사까지 잃었군..\n\t\t\t이로써 2명째 저놈에게 당했군…" ) );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Right, "Hero10002", true, "멍청한 인간들..\n\t\t\t고통없이 죽여 줄 수도 있었는데.. 크크크" ) );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero2", true, "마지막 남은 힘까지 쥐어짜는 한이 있어도 내 녀석을 처치하겠다.\n\t\t\t간다~ 얍!!!" ) );

		SetPlayFrequency( 1.0f );

		OnDisable();
	}

	public override void OnEnable() {
		base.OnEnable();
	}

	public override void OnDisable() {
		base.OnDisable();
	}
}
