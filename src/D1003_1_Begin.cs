/*
 * Two tutorial lines from Hero5 run at the start of stage 1 of dungeon 1003: the first is about
 * equipping items, the second about growth once all six are equipped. Each Talk coroutine is
 * awaited in turn before OnDisable ends the action.
 */
using UnityEngine;
using System.Collections;

/** 1003 시작 */
public class D1003_1_Begin : TheaterActionDungeon
{
	public D1003_1_Begin()
	{
		m_dungeonID 			= 1003;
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
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "[AAFFAA]아이템[-]을 장착하면 영웅이 더욱 강력해집니다.\n던전에서 획득한 아이템을 꼭 장착해주세요.") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "아이템 6개를 모두 장착했다면 [AAFFAA]성장[-]을 할 수 있습니다.\n아이템을 흡수하여 더욱 강해지고\n[FFAAAA]강력한 스킬[-] 또한 획득할 수 있습니다.") );
		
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
