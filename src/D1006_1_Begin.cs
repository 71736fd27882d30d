/*
 * At the start of stage 1 of dungeon 1006, five lines about the ruined village play in order from
 * the left, alternating between Hero2, Hero4 and Hero5. No frequency change or fade is made.
 * OnDisable ends the action after the last awaited Talk returns.
 */
using UnityEngine;
using System.Collections;

public class D1006_1_Begin : TheaterActionDungeon
{
	public D1006_1_Begin()
	{
		m_dungeonID 			= 1006;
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
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "라이너.. 마을 일은 정말 안되었네..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "내가 눈치만 미리 챘으면 좋았을텐데..") );
		// One string holds three sentences split by \n, each continuation prefixed with tabs, so
		// all three go out in a single Talk call.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "아무리 그래도 모든 일을 혼자서 모두 막을 수는 없어..\n\t\t\t 힘내라!! 라이너!!\n\t\t\t 우리가 할 수 있는 최선은 마왕의 부활을 저지한 후 몬스터를 모두 처치하는 것이야..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "레이! 기사단원들은 좀 어때? 저번에 나 때문에 많은 병사들이 다쳤잖아~") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "음... 대부분 회복중이니깐 너무 마음 쓰지 말어!\n\t\t\t 그때 상황은 어쩔 수 없었잖아..") );
		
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
