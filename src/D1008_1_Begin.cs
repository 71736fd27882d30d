/*
 * Four lines play at the start of stage 1 of dungeon 1008, as the party sights the gate and
 * wonders who mentioned a gatekeeper. The calls run one at a time, and OnDisable follows the
 * fourth.
 */
using UnityEngine;
using System.Collections;

public class D1008_1_Begin : TheaterActionDungeon
{
	public D1008_1_Begin()
	{
		m_dungeonID 			= 1008;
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
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero4", true, "마계와 연결된 게이트가 저기 보이는군..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "근데 누가 문지기가 있다는 이야기를 하지 않았나?") );
		// The parenthesised part names three characters answering in unison; the text itself
		// carries the stage direction.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "", true, "(펠리스, 라이너, 레이가 한 목소리로..)\n난 아니야?!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "그럼 누구지..? 암튼 문지기를 조심해서 마계로 들어가자고!!") );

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
