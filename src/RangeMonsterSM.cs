/*
 * A ranged fighter that stands its ground: it attacks only what is already within its range,
 * without turning or running toward it.
 */
public class RangeMonsterSM : HumanSM
{
    public override void Attack(bool fixedDirection)
    {
        base.Attack(true);
    }
}
