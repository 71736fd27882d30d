/*
 * The game server stand-in's game requests: starting a dungeon or a PvP battle and their results.
 */
using GameServer;
using VallaDor;

namespace StandIn
{
    public partial class GameServerStandIn
    {
        void RegisterGame()
        {
        }
    }
}
