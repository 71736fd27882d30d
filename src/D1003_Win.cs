/*
 * On clearing stage 3 of dungeon 1003, this raises play frequency to 1.5, plays one Hero2 line,
 * then restores frequency 1 before OnDisable.
 */
using UnityEngine;
using System.Collections;

public class D1003_Win : TheaterActionDungeon
{
	public D1003_Win()
	{
		m_dungeonID 			= 1003;
		m_stage 				= 3;
		m_playTiming 			= PlayTiming.Clear;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		SetPlayFrequency( 1.5f );
		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "휴~ 힘든 상대였어..") );
		
		// This runs only after the line finishes; if the coroutine is stopped earlier, the
		// frequency stays at 1.5.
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
