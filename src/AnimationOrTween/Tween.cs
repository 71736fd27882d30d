/*
 * Tween playback settings: direction, when to disable afterwards, and whether to enable first.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}
}
