/*
 * The animations an actor's sprite can play.
 */
public enum Ani
{
    Idle,
    Run,
    Attack,
    Skill,
    Stun,
    Death,
}
