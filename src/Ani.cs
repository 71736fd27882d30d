/*
 * The animations an actor's sprite can play; the code names none yet.
 */
public enum Ani
{
}
