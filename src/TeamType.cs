/*
 * Team numbers: the player's side, the other side, and the neutral monsters.
 */
public static class TeamType
{
    public const int TeamOne = 0;
    public const int TeamTwo = 1;
    public const int Neutral = 2;
}
