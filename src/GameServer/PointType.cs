/*
 * Byte codes for the point kinds, in the same order as the battle server's PointType.
 */
namespace GameServer
{
    public enum PointType : byte
    {
        Bell,
        Coin,
        Heart,
    }
}
