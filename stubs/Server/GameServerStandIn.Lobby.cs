/*
 * The game server stand-in's lobby requests: heroes, items and PvP opponents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using VallaDor;

namespace StandIn
{
    public partial class GameServerStandIn
    {
        void RegisterLobby()
        {
        }

        /// <summary>PvP rank: 1 for the most battle points among the users who may be shown.</summary>
        uint GetPvPRank(Account account)
        {
            return (uint)(1 + m_accounts.m_byIndex.Values.Count(a => a.m_blocked == false && a.m_battlePoint > account.m_battlePoint));
        }

        /// <summary>
        /// The user's PvP standing and three opponents, the other users nearest in battle points,
        /// with up to five of their heroes each; written as PvPInfo reads it.
        /// </summary>
        void WritePvPInfo(SendPacket packet, Account account)
        {
            packet.Write(GetPvPRank(account));
            packet.Write(account.m_battlePoint);
            packet.Write(account.m_pvpPlayCount);
            packet.Write(DateTime.Now);

            List<Account> opponents = m_accounts.m_byIndex.Values
                .Where(a => a != account && a.m_blocked == false)
                .OrderBy(a => Math.Abs((long)a.m_battlePoint - account.m_battlePoint))
                .Take(3).ToList();

            for (int i = 0; i < 3; ++i)
            {
                if (i >= opponents.Count)
                {
                    packet.Write(0u);
                    packet.Write((byte)0);
                    packet.Write(0u);
                    packet.Write(string.Empty);
                    packet.Write(0u);
                    packet.Write(string.Empty);
                    for (int j = 0; j < 5; ++j) packet.Write(false);
                    continue;
                }

                Account opponent = opponents[i];
                packet.Write(opponent.m_userIndex);
                packet.Write(opponent.m_playerInfo.m_level);
                packet.Write(GetPvPRank(opponent));
                packet.Write(opponent.m_playerInfo.m_nickname);
                packet.Write(opponent.m_battlePoint);
                packet.Write(string.Empty);

                List<HeroInfo> heros = opponent.m_heros.GetHeroList();
                for (int j = 0; j < 5; ++j)
                {
                    packet.Write(j < heros.Count);
                    if (j < heros.Count) packet.Write(heros[j]);
                }
            }
        }
    }
}
