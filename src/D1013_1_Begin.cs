/*
 * Four lines play at the start of stage 1 of dungeon 1013: a warning about the nearby troll
 * village, a stage direction about Hero3's mood, encouragement from Hero2 and Hero3's reply. All
 * play from the left, each awaited before the next, and OnDisable runs after the last.
 */
using UnityEngine;
using System.Collections;

public class D1013_1_Begin : TheaterActionDungeon
{
	public D1013_1_Begin()
	{
		m_dungeonID 			= 1013;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "이 근처에 트롤 마을이 있으니 최대한 경계를 해서 이동해야겠어!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "", true, "(메리나의 표정이 좀 어두워 보인다.)") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "메리나! 너무 긴장하지 말어! 소드가 좀 허약해보여도 무척 튼튼한 탱커라고..\n솔직히 믿기는 힘들겠지만...") );		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "응!! 믿어볼께...") );		
	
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
