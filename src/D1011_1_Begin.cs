/*
 * Longest scene here, at the start of stage 1 of dungeon 1011: eleven left-side lines introduce
 * the rescued survivor, Hero3. She tells how her party was beaten by a large troll after detouring
 * around a troll village. Hero2 and Hero1 answer, and Hero5 closes by pointing at incoming
 * monsters. Each Talk coroutine is awaited before the next starts, so the lines always play in the
 * order written, and OnDisable runs only after the eleventh. No playback speed or fade change is
 * made.
 */
using UnityEngine;
using System.Collections;

public class D1011_1_Begin : TheaterActionDungeon
{
	public D1011_1_Begin()
	{
		m_dungeonID 			= 1011;
		m_stage 				= 1;
		m_playTiming 			= PlayTiming.Begin;
	}
	
	public override void Init()
	{
		base.Init();
	}	
	
	public override IEnumerator Update()
	{
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "이제 움직일 수 있어?!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "응~!! 아직 좀 불편하기는 하지만 움직일 수는 있어!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "어제 좀 정신이 없었지?! 난 '메리나' 라고해!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "난 펠리스!! 저기 큰 칼을 차고 있는 애는 소드! 잰 레이 그리고 어제 널 치료해준 애는 펠리스야!") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "근데 어떻게 된 일이야?") );
		// Hero3 speaks four lines in a row, and each is its own awaited Talk call rather than one
		// joined string.
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "우리 파티도 43번째 마계문을 통해서 이곳 마계를 왔는데..\n마계에 온 날부터 며칠간은 전투에서 계속 승리하면서 이동했지..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "우리가 가는 루트에 트롤 마을이 있다는 것을 발견하고 우린 트롤 마을을 피해서 좀 돌아서 갔어..\n근데 그게 트롤 마을로 오게되는 결과가 되다니..\n한심하네..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero3", true, "트롤 마을에서 만난 몬스터는 덩치 정말 큰 트롤이였지..\n우리 파티는 최선을 다해 전투를 했지만.. 지금은 이렇게 되었네..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero2", true, "(어깨를 토닥거리며..)\n너무 자책하지는 말어.. 어쩔수 없는 상황이였잖아..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero1", true, "우리도 트롤 마을을 좀 경계하면서 움직여야 겠는걸..") );
		yield return StartCoroutine( Talk( TheaterAction.TalkWindow.Hero, TheaterAction.IllustPos.Left, "Hero5", true, "소드!! 그전에 저기 몰려오는 몬스터 부터 처리해야겠다.") );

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
