/*
 * Story scene at the start of stage 1 of dungeon 1005, in which the party finds a destroyed
 * village and then hears monsters, six lines in all, every one from the left side. Each Talk
 * coroutine is awaited, so a line starts only after the previous one finishes. OnDisable ends the
 * action after the sixth line.
 */
using UnityEngine;
using System.Collections;

public class D1005_1_Begin : TheaterActionDungeon
{
	public D1005_1_Begin()
	{
		m_dungeonID 			= 1005;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		/* 대화창 팝업 */
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "이.. 이럴수가.. 내 마.. 마을이...") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "기사단장!! 어서 살.. 살아 있는 사람이 있는지 빨리 수색해라!!") );	
		// Parenthesised text in the string is a stage direction, but it is passed to Talk as
		// ordinary dialogue text.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "(털썩 주저 앉으며..)\n\t\t\t 내가 잠시 자리를 비운 틈을 타 마을을 공격하다니...") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "(어깨를 다독이며..)\n\t\t\t 라이너! 니 잘못이 아니야!\n\t\t\t 너무 자책하지 말라고..") );	
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "", true, "모.. 몬스터다!!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "(소리난 쪽으로 달려가며..)\n\t\t\t 마을을 습격한 놈인가?\n\t\t\t 일단 저 놈들을 처리하자구!") );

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
