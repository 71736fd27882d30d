/*
 * Two dungeon 1001 cutscenes. The stage 2 one waits two seconds, starts lobby music and runs a
 * three-line conversation with a voice cue before each line. The stage 1 one runs at Clear timing
 * and slows actors for three seconds before a single line. Both close the talk window and call
 * OnDisable when done, and each Talk coroutine is awaited so the lines play in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserActionScript2 : TheaterActionDungeon
{
	public UserActionScript2()
	{
		m_dungeonID = 1001;
		m_stage = 2;

		m_playTiming = PlayTiming.Begin;
	}
	public override void Init()
	{
		base.Init();
	}

	public override System.Collections.IEnumerator Update()
	{
		yield return new WaitForSeconds(2.0f);

		PlayBGM("bgm_lobby");

		PlaySound("voice_AV_Ready");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Right, "Hero2", true, "드디어 내일이면 출정식이군요~"));
		PlaySound("voice_OK_Ready");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Left, "Hero1", true, "내일 출정식이 끝나는대로 바로 출발해야 하니 병사들에게 충분히 휴식을 주세요"));
		PlaySound("voice_AV_Walk");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Right, "Hero5", true, "하하하~ 당연히 그래야죠\r\n용사님과 같이 출발하시니 저뿐만 아니라 함께가는 병사들도 분명히 든든해 할껍니다."));
		CloseTalk();

		StoreBGM();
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


public class UserActionScript3 : TheaterActionDungeon
{
	public UserActionScript3()
	{
		m_dungeonID = 1001;
		m_stage = 1;

		m_playTiming = PlayTiming.Clear;
	}
	public override void Init()
	{
		base.Init();
	}

	public override System.Collections.IEnumerator Update()
	{
		// A frequency of 0.1 slows actors rather than stopping them; it is set back to 1.0 after
		// the wait.
		ActorManager.Instance.SetFrequency(0.1f);
				
		yield return new WaitForSeconds(3.0f);

		ActorManager.Instance.SetFrequency(1.0f);
		
		PlaySound("voice_OK_Ready");
		yield return StartCoroutine(Talk(TalkWindow.Hero, IllustPos.Left, "Hero1", true, "이제 본격적으로 시작하는 건가?!"));

		CloseTalk();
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
