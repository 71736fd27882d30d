/*
 * Opening cutscene for dungeon 1001, stage 1. Over a black screen with play frequency 0, it shows
 * a title narration and, for user index 1 only, extra notices. It then fades in, resumes frequency
 * 1 and explains party rows and skills in three talks.
 */
using UnityEngine;
using System.Collections;

public class D1001_1_Begin : TheaterActionDungeon {
	public D1001_1_Begin() {
		m_dungeonID = 1001;
		m_stage = 1;
		m_playTiming = PlayTiming.Begin;
	}

	public override void Init() {
		base.Init ();
	}

	public override IEnumerator Update() {
		ToggleGUI( false );
		SetColor( true, Color.black );
		SetPlayFrequency( 0.0f );

		yield return StartCoroutine( Narration( Color.white, "Project T\r\n\r\nNimbleforge presents" ) );
		if( NetworkManager.Instance.m_userIndex == 1 ) {
			// [FFAAAA] and [-] are NGUI colour tags that tint the text between them.
			yield return StartCoroutine( Narration( Color.white, "테스트를 위한 버전입니다.\r\n\r\n이 계정은 재접속시 데이터가 [FFAAAA]초기화[-]됩니다.\r\n\r\n저장을 원하시면 로그인을 다시해 주세요." ) );
			yield return StartCoroutine( Narration( Color.white, "즐겜되세요!!!" ) );
		}
		FadeIn( true, Color.black, 2.0f );
		SetPlayFrequency( 1.0f );

		// Waits 3 seconds, one more than the 2 passed to FadeIn, before the first talk.
		yield return new WaitForSeconds( 3.0f );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero2", true, "ProjectT 는 5명의 영웅이 전투를 벌이는 RPG 게임입니다.\r\n전열,중열,후열에 맞게 영웅을 배치하여 전략적인 전투가 진행됩니다." ) );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero2", true, "[AAFFAA]전열[-]에는 체력이나 방어력이 유리한 영웅이 전방을 지켜야 합니다.\r\n[AAFFAA]중열[-]에는 마법형 딜러나 버프, 디버프류의 영웅이 유리합니다.\r\n[AAFFAA]후열[-]에는 강력한 딜러나 지원형 영웅이 유리합니다." ) );
		yield return StartCoroutine( Talk( TalkWindow.Hero, IllustPos.Left, "Hero2", true, "상황에 맞게 [AAAAFF]스킬을 사용[-]하여 전투를 유리하게 이끌어 갈 수 있습니다.\r\n상태이상기(스턴 등)의 스킬을 타이밍에 맞게 사용하면 상대의 스킬을 무력화시킬 수 있습니다." ) );

		// The GUI hidden at the start is shown again before the action disables itself.
		ToggleGUI( true );
		OnDisable();
	}

	public override void OnEnable() {
		base.OnEnable();
	}

	public override void OnDisable() {
		base.OnDisable();
	}
}
