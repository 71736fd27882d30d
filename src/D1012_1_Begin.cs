/*
 * Two short left-side lines, from Hero1 then Hero2, play at the start of stage 1 of dungeon 1012,
 * warning of deeper danger and another wave. OnDisable follows once the second awaited Talk has
 * ended.
 */
using UnityEngine;
using System.Collections;

public class D1012_1_Begin : TheaterActionDungeon
{
	public D1012_1_Begin()
	{
		m_dungeonID 			= 1012;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "점점 마계 깊숙히 들어가고 있으니 한순간도 방심하지 말어!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "또 몰려오는군.. 끝이 없어!!") );
		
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
