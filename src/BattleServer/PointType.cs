/*
 * Byte codes for the three point kinds used with the battle server.
 */
namespace BattleServer
{
    public enum PointType : byte
    {
        Bell,
        Coin,
        Heart,
    }
}
