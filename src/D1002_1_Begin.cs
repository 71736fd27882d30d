/*
 * Plays two tutorial lines from the left-side Hero1 illustration at the start of stage 1 of
 * dungeon 1002. Each line waits for the previous one to finish, and the action then shuts itself
 * down through OnDisable.
 */
using UnityEngine;
using System.Collections;

public class D1002_1_Begin : TheaterActionDungeon
{
	public D1002_1_Begin()
	{
		m_dungeonID 			= 1002;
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
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "[AAFFAA]미션[-] 완료를 하여 새로운 영웅을 얻으셨는지요?\n새로운 영웅은 파티를 더욱 강력하게 만들어 줍니다.") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "던전 공략이 끝나면 [AAFFAA]미션을 완료[-]해 보세요.") );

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
