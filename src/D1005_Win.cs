/*
 * After a stage 3 clear of dungeon 1005, this waits two seconds, then shows one Hero2 hint about
 * opening treasure chests from the lobby before OnDisable.
 */
using UnityEngine;
using System.Collections;

public class D1005_Win : TheaterActionDungeon
{
	public D1005_Win()
	{
		m_dungeonID 			= 1005;
		m_stage 				= 3;
		m_playTiming 			= PlayTiming.Clear;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		// WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds(2);
		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "아이템이 필요하시다면 보물 상자를 통해서 아이템을 획득해 보세요.\n로비에서 보물 상자를 클릭하시면 됩니다."));	
		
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
