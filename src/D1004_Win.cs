/*
 * Story scene on clearing stage 3 of dungeon 1004, in which the party meets a forest guardian. The
 * guardian is shown through Hero4 on the right, while party members speak from the left. Frequency
 * is set to 1 before the six lines and set to 1 again before OnDisable. The lines run strictly one
 * after another because each Talk coroutine is awaited.
 */
using UnityEngine;
using System.Collections;

public class D1004_Win : TheaterActionDungeon
{
	public D1004_Win()
	{
		m_dungeonID 			= 1004;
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
		
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "보아하니 마왕군은 아닌 거 같은데..\n\t\t\t 넌 누구냐?") );
		// IllustPos.Right marks the guardian's lines; the speaker's side is chosen per call, not
		// per scene.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero4", true, "난 정령의 숲을 수호하는 라이너 라고 한다.\n\t\t\t 너희들은 누구인데 여기에 왔는가??") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "우린 Project T 시기가 다가와서 마왕의 부활을 저지하러 가는 용사단이다!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "우린 마계로 들어가는 입구로 가기 위해서는 이 숲을 지나는 중이였어!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero4", true, "그렇군.. 미안하다.\n\t\t\t 나는 마왕의 부하인 줄 알았다.\n\t\t\t 최근에 몬스터들이 이 곳에 계속 나타나서 정령들을 잡아가서 너희들도 그들과 한패인줄 알았다.") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Right, "Hero4", true, "괜한 오해로 너희들을 힘들게 했군..\n\t\t\t 미안하니 우리 마을에서 잠시 쉬어 갈 수 있게 도와 주겠다.\n\t\t\t 날 따라와라!!") );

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
