/*
 * Gatekeeper encounter at the start of stage 3 of dungeon 1008, five lines in all, every one from
 * the left. Hero10002 speaks the first and fourth lines, with the party's replies in between. Each
 * Talk is awaited before the next, and OnDisable ends the action after the fifth.
 */
using UnityEngine;
using System.Collections;

public class D1008_3_Begin : TheaterActionDungeon
{
	public D1008_3_Begin()
	{
		m_dungeonID 			= 1008;
		m_stage 				= 3;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero10002", true, "마계의 입구까지 오다니 간이 배 밖으로 나온 인간들이구나~!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "나왔다! 아까 이야기 한 문지기!!\n누가 이야기 했지?!") );
		// Repeats the unison reply from the stage 1 scene of this dungeon.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "", true, "(펠리스, 라이너, 레이가 한 목소리로..\n난 아니야?!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero10002", true, "지옥의 맛을 보여주마!!!!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "저뻔한 대사보소!! ㅋㅋㅋ\n그럼 가볼까? 자~!! 간다!!!") );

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
