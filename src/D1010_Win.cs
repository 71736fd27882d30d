/*
 * On clearing stage 3 of dungeon 1010, three left-side lines pick a place to treat the survivor
 * and split up the party's tasks. Play frequency is set to 1 before and after the lines, then
 * OnDisable ends the action.
 */
using UnityEngine;
using System.Collections;

public class D1010_Win : TheaterActionDungeon
{
	public D1010_Win()
	{
		m_dungeonID 			= 1010;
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
		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "가는 곳마다 몬스터들 천지로군..") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "이곳에서 좀 괜찮아 보이는군\n이곳에서 치료하자!") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "라이너는 저 용사님의 상처를 좀 봐주고, 펠리스하고 난 주변 근처를 좀 둘러보자!\n레이는 라이너와 함께 이곳 좀 지켜주고!") );		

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
