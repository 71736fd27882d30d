/*
 * Troll encounter at the start of stage 3 of dungeon 1014, six lines in all. Hero10001 speaks from
 * the right and party members from the left. Each line is awaited before the next, after which
 * OnDisable ends the action.
 */
using UnityEngine;
using System.Collections;

public class D1014_3_Begin : TheaterActionDungeon
{
	public D1014_3_Begin()
	{
		m_dungeonID 			= 1014;
		m_stage 				= 3;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero10001", true, "하잖은 벌레들이 여기까지 살아서 왔구나!!") );
		// Hero3's halting line ties this scene to the troll described in the dungeon 1011 story.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "그.. 그. 트롤..") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero10001", true, "오호~ 뒤에 있는 조그만 벌레는 생각보다 목숨이 좀 길구나!! 크크크") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero10001", true, "하지만 그것도 오늘이 마지막 이겠지!!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "길고 짧은건 대봐야 알 수 있는것!!") );
		// Two consecutive Hero1 calls split the reply from the battle cry.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "자!! 간다!!") );
				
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
