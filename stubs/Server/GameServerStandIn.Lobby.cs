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
        public const byte m_maxSkillLevel = 5;

        void RegisterLobby()
        {
            m_handlers[PacketID.HERO_ITEM_EQUIP] = OnItemEquip;
            m_handlers[PacketID.HERO_SKILL_LEVEL_UP] = OnSkillLevelUp;
            m_handlers[PacketID.HERO_UPGRADE] = OnHeroUpgrade;
            m_handlers[PacketID.HERO_STAR_UPGRADE] = OnHeroStarUpgrade;
            m_handlers[PacketID.HERO_BUY] = OnHeroBuy;
            m_handlers[PacketID.PVP_RECOMMEND_PLAYER] = OnPvPRecommendPlayer;
            m_handlers[PacketID.PVP_START] = OnPvPStart;
            m_handlers[PacketID.PVP_RESULT] = OnPvPResult;
        }

        public const uint m_winBattlePoint = 30;
        public const uint m_loseBattlePoint = 20;

        void OnPvPRecommendPlayer(Connection connection, Account account, ReceivePacket request)
        {
            SendPacket reply = Answer(request, NetErrorDefine.Success);
            WritePvPInfo(reply, account);
            Send(connection, reply);
        }

        /// <summary>An attack on another user, while the day's fights (PvPInfo's most) last.</summary>
        void OnPvPStart(Connection connection, Account account, ReceivePacket request)
        {
            uint pvpUserIndex = request.ReadUInt32();
            Account opponent;

            NetErrorDefine result = NetErrorDefine.Success;
            if (m_accounts.m_byIndex.TryGetValue(pvpUserIndex, out opponent) == false || opponent == account)
                result = NetErrorDefine.InvalidUserID;
            else if (account.m_pvpPlayCount >= new PvPInfo().GetMaxPlayCount())
                result = NetErrorDefine.NotEnoughHeart;
            else
            {
                ++account.m_pvpPlayCount;
                account.m_currentPvPUserIndex = pvpUserIndex;
            }

            SendPacket reply = Answer(request, result);
            if (result == NetErrorDefine.Success)
                reply.Write(pvpUserIndex);
            Send(connection, reply);
        }

        /// <summary>
        /// The attack's outcome: the winner takes 30 battle points, the loser gives up 20 (never
        /// going below none). The answer carries the user's PvP standing as it now is.
        /// </summary>
        void OnPvPResult(Connection connection, Account account, ReceivePacket request)
        {
            uint pvpUserIndex = request.ReadUInt32();
            bool win = request.ReadBoolean();
            Account opponent;

            if (pvpUserIndex != account.m_currentPvPUserIndex || m_accounts.m_byIndex.TryGetValue(pvpUserIndex, out opponent) == false)
            {
                Send(connection, Answer(request, NetErrorDefine.InvalidUserID));
                return;
            }

            Account winner = win ? account : opponent;
            Account loser = win ? opponent : account;
            winner.m_battlePoint += m_winBattlePoint;
            loser.m_battlePoint -= Math.Min(loser.m_battlePoint, m_loseBattlePoint);
            account.m_currentPvPUserIndex = 0;

            SendPacket reply = Answer(request, NetErrorDefine.Success);
            reply.Write(pvpUserIndex);
            reply.Write(win);
            WritePvPInfo(reply, account);
            Send(connection, reply);
        }

        SendPacket Answer(ReceivePacket request, NetErrorDefine result)
        {
            SendPacket reply = Reply(request);
            reply.Write((byte)result);
            return reply;
        }

        /// <summary>Equip slot N takes item N + 1, which the user must hold; it leaves the inventory.</summary>
        void OnItemEquip(Connection connection, Account account, ReceivePacket request)
        {
            HeroInfo hero = account.m_heros.GetHeroInfo(request.ReadUInt16());
            byte slot = request.ReadByte();
            ushort itemID = (ushort)(slot + 1);

            NetErrorDefine result = NetErrorDefine.Success;
            if (hero == null || slot >= hero.m_equips.Length || hero.IsEquip(slot))
                result = NetErrorDefine.Unknown;
            else if (account.m_items.Delete(itemID, 1) == false)
                result = NetErrorDefine.NotEnoughItem;
            else
                hero.SetEquip(slot, itemID);

            Send(connection, Answer(request, result));
        }

        /// <summary>A level costs one skill point and 1000 coins a level it has; the top level is 5.</summary>
        void OnSkillLevelUp(Connection connection, Account account, ReceivePacket request)
        {
            ushort heroID = request.ReadUInt16();
            byte skillID = request.ReadByte();
            int key = heroID * 10 + skillID;
            byte level;
            if (account.m_skillLevels.TryGetValue(key, out level) == false)
                level = 1;

            PlayerInfo player = account.m_playerInfo;
            NetErrorDefine result = NetErrorDefine.Success;
            if (account.m_heros.GetHeroInfo(heroID) == null || skillID > 5)
                result = NetErrorDefine.Unknown;
            else if (level >= m_maxSkillLevel)
                result = NetErrorDefine.MaxLevel;
            else if (player.m_coin < 1000 * level)
                result = NetErrorDefine.NotEnoughCoin;
            else if (player.DecreaseSkillPoint() == false)
                result = NetErrorDefine.NotEnoughSkillPoint;
            else
            {
                player.DecreaseCoin(1000 * level);
                account.m_skillLevels[key] = (byte)(level + 1);
            }

            SendPacket reply = Answer(request, result);
            if (result == NetErrorDefine.Success)
            {
                reply.Write(heroID);
                reply.Write(skillID);
                reply.Write(player.m_coin);
                reply.Write(player.m_skillPoint);
                reply.Write(player.m_lastSkillPointTime);
            }
            Send(connection, reply);
        }

        /// <summary>Growth needs all six slots equipped, and takes the equipment in.</summary>
        void OnHeroUpgrade(Connection connection, Account account, ReceivePacket request)
        {
            ushort heroID = request.ReadUInt16();
            HeroInfo hero = account.m_heros.GetHeroInfo(heroID);

            NetErrorDefine result = NetErrorDefine.Success;
            if (hero == null)
                result = NetErrorDefine.Unknown;
            else if (hero.IsPossibleUpgrade() == false)
                result = NetErrorDefine.NotEnoughItem;
            else if (hero.Upgrade() == false)
                result = NetErrorDefine.MaxLevel;

            SendPacket reply = Answer(request, result);
            if (result == NetErrorDefine.Success)
                reply.Write(heroID);
            Send(connection, reply);
        }

        /// <summary>The next star costs 10 of the hero's soul stones and 5000 coins a star it has.</summary>
        void OnHeroStarUpgrade(Connection connection, Account account, ReceivePacket request)
        {
            ushort heroID = request.ReadUInt16();
            HeroInfo hero = account.m_heros.GetHeroInfo(heroID);
            ushort stoneID = (ushort)(3000 + heroID);

            NetErrorDefine result = NetErrorDefine.Success;
            uint stones = 0;
            long coin = 0;
            if (hero == null)
                result = NetErrorDefine.Unknown;
            else if (hero.IsMaxStar())
                result = NetErrorDefine.MaxLevel;
            else
            {
                stones = 10u * hero.m_star;
                coin = 5000L * hero.m_star;
                if (account.m_items.GetItemCount(stoneID) < stones)
                    result = NetErrorDefine.NotEnoughItem;
                else if (account.m_playerInfo.DecreaseCoin(coin) == false)
                    result = NetErrorDefine.NotEnoughCoin;
                else
                {
                    account.m_items.Delete(stoneID, stones);
                    hero.StarUpgrade();
                }
            }

            SendPacket reply = Answer(request, result);
            if (result == NetErrorDefine.Success)
            {
                reply.Write(heroID);
                reply.Write(hero.m_star);
                reply.Write(stoneID);
                reply.Write(stones);
                reply.Write(account.m_playerInfo.m_coin);
            }
            Send(connection, reply);
        }

        /// <summary>A hero on sale costs its IP price in coins.</summary>
        void OnHeroBuy(Connection connection, Account account, ReceivePacket request)
        {
            ushort heroID = request.ReadUInt16();
            HeroData data = m_catalogue.m_herosData.GetData(heroID);

            NetErrorDefine result = NetErrorDefine.Success;
            if (data == null || data.m_sale == 0 || data.m_use_type != HeroData.UseType.Hero || account.m_heros.GetHeroInfo(heroID) != null)
                result = NetErrorDefine.Unknown;
            else if (account.m_playerInfo.DecreaseCoin(data.m_ip_price) == false)
                result = NetErrorDefine.NotEnoughCoin;
            else
            {
                bool inserted = false;
                account.m_heros.Insert(heroID, ref inserted);
            }

            SendPacket reply = Answer(request, result);
            if (result == NetErrorDefine.Success)
            {
                reply.Write(heroID);
                reply.Write(account.m_playerInfo.m_coin);
            }
            Send(connection, reply);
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
