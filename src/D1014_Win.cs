/*
 * Chapter ending on clearing stage 3 of dungeon 1014. Four lines from the defeated troll and the
 * party are followed by a fade to black, a chapter-end line and the closing of the talk window.
 */
using UnityEngine;
using System.Collections;

public class D1014_Win : TheaterActionDungeon
{
	public D1014_Win()
	{
		m_dungeonID 			= 1014;
		m_stage 				= 3;
		m_playTiming 			= PlayTiming.Clear;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		SetPlayFrequency( 1 );
		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero10001", true, "크윽... 이..렇게 강하다니..") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero10001", true, "(털썩하고 바닥에 쓰려진다)") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "헉헉!! 정말 강한 상대였어!\n하지만 우린 여기서 쓰러질 수 없다고!!\n우리에게는 마왕을 쓰러뜨려야 하는 목표가 있기 때문이지... ") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "트롤 마을도 어느정도 정리가 되었으니 이제 다시 출발하자고!!") );
		
		SetPlayFrequency( 1 );
		// FadeOut is not yielded on, so the three-second wait below starts at once, and the
		// chapter-end Talk begins three scaled seconds later.
		FadeOut( true, Color.black, 0.5f );
		yield return new WaitForSeconds( 3 );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "", true, "Chapter1 끝") );
		yield return new WaitForSeconds( 3 );
		
		// CloseTalk comes after the final three-second wait and before OnDisable.
		CloseTalk();
		SetPlayFrequency( 1 );
		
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
