/*
 * At the start of stage 1 of dungeon 1010, the party finds battle traces and bodies, then a
 * survivor, over six left-side lines. Every Talk coroutine is awaited in turn, so the call that a
 * survivor has been found always comes after the question about survivors. OnDisable runs only
 * after the sixth line.
 */
using UnityEngine;
using System.Collections;

public class D1010_1_Begin : TheaterActionDungeon
{
	public D1010_1_Begin()
	{
		m_dungeonID 			= 1010;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "잠깐.. 주변이 온통 전투의 흔적이잖아..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "이쪽으로 와봐!\n여기에 시체들이 있어~\n다른 파티원들인가 본데..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "생존자는 없는건가?") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "", true, "(용사님들 이쪽에 생존자가 있습니다.") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "다행히 생각보다 상처가 심한거 같지는 않군..\n라이너! 치료 할 수 있겠지?!") );
		// The scene ends with the decision to move the survivor, which the stage 3 clear scene of
		// this dungeon picks up.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "치료 할 수 있다. 우선 근처로 옮겨야겠다.") );
		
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
