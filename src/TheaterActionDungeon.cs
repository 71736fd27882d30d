/*
 * Base for dungeon cutscenes. Subclasses set the dungeon, stage and timing, and Check decides
 * whether a cutscene fits the current moment.
 */
using UnityEngine;
using System.Collections;

public class TheaterActionDungeon : TheaterAction {
	public enum PlayTiming : int {
		Begin,
		End,
		Clear,
		Fail,
	}

	protected ushort m_dungeonID;
	protected byte m_stage;
	protected PlayTiming m_playTiming;

	public TheaterActionDungeon() {
	}

	public override void Init() {
		base.Init();
	}

	public override IEnumerator Update() {
		yield return null;
	}

	/// <summary>
	/// Stage only matters for Begin and End. A Clear or Fail action for dungeon 1000 matches
	/// whatever stage is passed.
	/// </summary>
	public bool Check( ushort dungeonID, byte stage, PlayTiming playTiming ) {
		if( m_dungeonID != dungeonID ) return false;

		if( m_playTiming == PlayTiming.Begin || m_playTiming == PlayTiming.End ) {
			if( m_stage != stage ) return false;
		}

		if( m_playTiming != playTiming ) return false;

		return true;
	}
}
