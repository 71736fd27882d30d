/*
 * Dungeon 1001 stage 1 cutscene that plays at Begin: it pauses play behind a black curtain, fades
 * in, shakes the screen, starts battle music and runs four sepia-toned voiced lines, then pauses
 * again for a twirl. Each Talk is awaited, so the lines play in order; at the end the effects are
 * turned off, play speed returns to 1 and OnDisable is called.
 */
using System.Collections.Generic;
using UnityEngine;

// 대사 작성법
//[FF0000]Hello[-] World!  <- 특정 글자 색상 변경 

public class UserActionScript : TheaterActionDungeon
{
	public UserActionScript()
	{
		m_dungeonID = 1001;
		m_stage = 1;

		m_playTiming = PlayTiming.Begin;
	}
	public override void Init()
	{
		base.Init();
	}

	public override System.Collections.IEnumerator Update()
	{
		// 게임 플레이를 일시중지 시킨다.
		SetPlayFrequency(0);
		// Script 는 계속 동작 해야 하므로 curtain 은 아래처럼 건드린다.
		SetColor(true, Color.black);
		yield return new WaitForSeconds(1.0f);

		SetPlayFrequency(1.0f);

		FadeIn(true, Color.black, 0.5f);
		yield return new WaitForSeconds(2.0f);

		Shake(5, 1f);
		PlayBGM("bgm_battle_crusade");

		// 흑백조와
		SepiaTone(true);
		// 알쏭달쏭한 상황
		PlaySound("voice_OK_Ready");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Left, "Hero1", true, "거기 누구냐?!"));
		PlaySound("voice_AV_Ready");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Right, "Hero10001", true, "제길 들켰군~"));
		PlaySound("voice_OK_Walk");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Left, "Hero1", true, "거기 서라~!"));
		PlaySound("voice_AV_Walk");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Right, "Hero10001", true, "[FF8888](도망가기는 힘들겠군...)[-]\r\n순식간에 처리해주마!!"));
		// 왜곡
		CloseTalk();
		yield return new WaitForSeconds(1.0f);

		// Play is paused again so the twirl runs over a still scene.
		SetPlayFrequency(0f);

		Twirl(true, 180);
		yield return new WaitForSeconds(2.0f);

		StoreBGM();
		SepiaTone(false);
		Twirl(false, 180);
		SetPlayFrequency(1f);
		OnDisable();
	}

	public override void OnEnable()
	{
		base.OnEnable();
	}

	public override void OnDisable()
	{
		base.OnDisable();
	}
}
