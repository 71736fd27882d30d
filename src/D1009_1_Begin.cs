/*
 * First sight of the demon realm at the start of stage 1 of dungeon 1009: four left-side lines
 * from Hero5, Hero2, Hero4 and Hero1, ending in a call to prepare for battle. Each awaited Talk
 * finishes before the next starts, and OnDisable runs once all four are done.
 */
using UnityEngine;
using System.Collections;

public class D1009_1_Begin : TheaterActionDungeon
{
	public D1009_1_Begin()
	{
		m_dungeonID 			= 1009;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "와~ 생각 했던 것보다 마계가 많이 다르군..\n난 시체가 막 쌓여 있고 더럽고 냄새 날 줄 알았거든..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "난 좀 쉬고 싶다고..\n며칠간 계속 이동하고 전투하고.. 거기다가 조금 전에는 초대형 몬스터인 녀석을 막 처리 했잖아..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "힘들꺼 같다. 좀 쉬는건.. 저기에 벌써부터 몬스터가 몰려오고 있다.") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "자~!! 전투 준비 하자고!!") );
		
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
