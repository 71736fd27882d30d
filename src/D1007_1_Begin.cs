/*
 * Five left-side lines play at the start of stage 1 of dungeon 1007, as the party reaches a path
 * to one of many gates into the demon realm. Each line is a separate awaited Talk coroutine, so
 * the lines play in the order shown. OnDisable runs after the last line.
 */
using UnityEngine;
using System.Collections;

public class D1007_1_Begin : TheaterActionDungeon
{
	public D1007_1_Begin()
	{
		m_dungeonID 			= 1007;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		// Only the Talk call is awaited; nothing else happens between lines.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "이곳이 103번째 마계 입구로 가는 길이야!") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "입구 게이트가 어디에 있는지 알고 있는거야?") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "레이! 너무 걱정하지 말라고 분명 게이트는 가다보면 나올꺼야!") );	
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "근데 103번째 입구라면 마계로 통하는 길이 이거를 포함해서 103개나 있다는 거야?") );	
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "에스테반에서 떠날 때 우리 파티 말고 다른 여러 파티들도 출정을 했는데 그 이유가 이거였군!") );			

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
