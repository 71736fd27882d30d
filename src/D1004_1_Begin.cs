/*
 * At the start of stage 1 of dungeon 1004, one Hero2 line explains how to raise skill levels from
 * the hero info window's skill section. OnDisable ends the action once that line has finished.
 */
using UnityEngine;
using System.Collections;

public class D1004_1_Begin : TheaterActionDungeon
{
	public D1004_1_Begin()
	{
		m_dungeonID 			= 1004;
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
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "영웅이 사용하는 스킬이 더욱 강력해지려면 [FFAAAA]스킬 레벨[-]을 올려주어야 합니다.\n스킬 레벨은 영웅 정보창 스킬 란에서 올리실 수 있습니다.") );
		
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
