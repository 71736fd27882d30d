/*
 * PvP stage whose Init and Update only defer to StageBase.
 */
using UnityEngine;

public class StagePvP : StageBase {
	public StagePvP() {
	}

	public override void Init() {
		base.Init ();
	}

	public override void Update() {
		base.Update ();
	}
}
