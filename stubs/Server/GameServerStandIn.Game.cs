/*
 * The game server stand-in's game requests: starting a dungeon or a PvP battle and their results.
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
        void RegisterGame()
        {
            m_handlers[PacketID.GAME_START] = OnGameStart;
            m_handlers[PacketID.GAME_RESULT] = OnGameResult;
            m_handlers[PacketID.HERO_CHAT] = OnHeroChat;
            m_handlers[PacketID.FINDHACK] = OnFindHack;
        }

        /// <summary>
        /// An open dungeon the user's food covers: the food is spent, and what the dungeon will
        /// drop and pay is decided now and told to the client.
        /// </summary>
        void OnGameStart(Connection connection, Account account, ReceivePacket request)
        {
            ushort dungeonID = request.ReadUInt16();
            DungeonInfo dungeon = account.m_dungeons.GetInfo(dungeonID);

            NetErrorDefine result = NetErrorDefine.Success;
            if (dungeon == null || dungeon.IsPossible() == false)
                result = NetErrorDefine.InvalidAdventure;
            else if (account.m_playerInfo.DecreaseFood(dungeon.m_dungeonData.m_req_food) == false)
                result = NetErrorDefine.NotEnoughFood;

            SendPacket reply = Answer(request, result);
            if (result == NetErrorDefine.Success)
            {
                account.m_playingDungeonID = dungeonID;
                account.m_playingDrops.Clear();
                dungeon.m_dungeonData.GenerateDropItem(account.m_playingDrops);
                account.m_chatted.Clear();

                reply.Write(account.m_playerInfo.m_food);
                reply.Write(account.m_playingDrops);
                reply.Write((long)dungeon.m_dungeonData.m_coin);
            }
            Send(connection, reply);
        }

        /// <summary>
        /// Stars for a game's points: one from 100, two from 500, three from 1000; none below,
        /// except in a dungeon played once (the prologue), which playing it through clears.
        /// </summary>
        public static byte GetClearLevel(DungeonData dungeon, uint gamePoint)
        {
            byte stars = (byte)(gamePoint >= 1000 ? 3 : gamePoint >= 500 ? 2 : gamePoint >= 100 ? 1 : 0);
            return dungeon.m_type == DungeonData.Type.Once ? Math.Max((byte)1, stars) : stars;
        }

        /// <summary>A hero's rank: 1 for the highest top game point among the users who have it.</summary>
        uint GetHeroRank(ushort heroID, uint topGamePoint)
        {
            return (uint)(1 + m_accounts.m_byIndex.Values.Count(a => a.m_heros.GetHeroInfo(heroID) != null && a.m_heros.GetHeroInfo(heroID).m_top_game_point > topGamePoint));
        }

        /// <summary>
        /// A game's figures, checked against the catalogue's hashes: data that does not match is
        /// answered as a hack. Otherwise the dungeon's result goes first (stars, experience, coins
        /// and the drops, paid and the next dungeon opened when it is cleared), then the answer to
        /// the request: the hero's records and rank, the user, the hero's chat and its top three.
        /// </summary>
        void OnGameResult(Connection connection, Account account, ReceivePacket request)
        {
            ushort heroID = request.ReadUInt16();
            uint gamePoint = request.ReadUInt32();
            uint minionCount = request.ReadUInt32();
            uint totalAttackDamage = request.ReadUInt32();
            uint kiting = request.ReadUInt32();
            byte heroLevel = request.ReadByte();
            int playSeconds = request.ReadInt32();
            byte killLizardElder = request.ReadByte();
            byte killAncientGolem = request.ReadByte();
            byte killDragon = request.ReadByte();
            int gameItemsHash = request.ReadInt32();
            int herosHash = request.ReadInt32();

            HeroInfo hero = account.m_heros.GetHeroInfo(heroID);
            if (HashesMatch(gameItemsHash, herosHash) == false || hero == null)
            {
                account.m_hackReports.Add("game result with changed data");
                SendPacket hack = Push(PacketID.USER_CHECKALIVE);
                hack.Write(true);
                Send(connection, hack);
                return;
            }

            DungeonInfo dungeon = account.m_dungeons.GetInfo(account.m_playingDungeonID);
            DungeonResultInfo dungeonResult = new DungeonResultInfo();
            if (dungeon != null)
            {
                DungeonData data = dungeon.m_dungeonData;
                dungeonResult.m_dungeonID = data.m_id;
                dungeonResult.m_clearLevel = GetClearLevel(data, gamePoint);
                if (dungeonResult.m_clearLevel > 0)
                {
                    dungeonResult.m_exp = data.m_exp;
                    dungeonResult.m_heroExp = data.m_hero_exp;
                    dungeonResult.m_eachHeroExp = data.m_hero_exp;
                    dungeonResult.m_coin = data.m_coin;
                    dungeonResult.m_itemList.AddRange(account.m_playingDrops);

                    if (dungeonResult.m_clearLevel > dungeon.m_clear_level)
                        dungeon.SetClearLevel(dungeonResult.m_clearLevel);
                    account.m_playerInfo.IncreaseExp(data.m_exp);
                    account.m_playerInfo.IncreaseCoin(data.m_coin);
                    account.m_items.Insert(account.m_playingDrops);
                    account.m_dungeons.OpenNextDungeon(data.m_id);
                }

                SendPacket dungeonPacket = Push(PacketID.GAME_RESULT);
                dungeonPacket.Write(dungeonResult);
                Send(connection, dungeonPacket);
            }

            uint prevRank = GetHeroRank(heroID, hero.m_top_game_point);
            hero.m_top_game_point = Math.Max(hero.m_top_game_point, gamePoint);
            hero.m_top_minion_count = Math.Max(hero.m_top_minion_count, minionCount);
            hero.m_rank = GetHeroRank(heroID, hero.m_top_game_point);
            account.m_playerInfo.m_topGamePoint = Math.Max(account.m_playerInfo.m_topGamePoint, gamePoint);

            SendPacket reply = Reply(request);
            reply.Write(heroID);
            reply.Write(hero);
            reply.Write(gamePoint + 100u * (uint)(killLizardElder + killAncientGolem + killDragon));
            reply.Write((int)hero.m_rank - (int)prevRank);
            reply.Write(gamePoint);
            reply.Write(minionCount);
            reply.Write(totalAttackDamage);
            reply.Write(kiting);
            reply.Write(account.m_playerInfo);
            reply.Write(m_catalogue.m_herosChat.GetHeroChat(heroID));

            List<Account> top = m_accounts.m_byIndex.Values.Where(a => a.m_heros.GetHeroInfo(heroID) != null && a.m_heros.GetHeroInfo(heroID).m_top_game_point > 0)
                .OrderByDescending(a => a.m_heros.GetHeroInfo(heroID).m_top_game_point).Take(3).ToList();
            for (int i = 0; i < 3; ++i)
            {
                reply.Write(i < top.Count ? top[i].m_playerInfo.m_nickname : string.Empty);
                reply.Write(i < top.Count ? top[i].m_heros.GetHeroInfo(heroID).m_top_game_point : 0u);
            }
            Send(connection, reply);
        }

        /// <summary>One line in a hero's chat for each game played with it.</summary>
        void OnHeroChat(Connection connection, Account account, ReceivePacket request)
        {
            ushort heroID = request.ReadUInt16();
            uint gamePoint = request.ReadUInt32();
            string chat = request.ReadString();

            HeroChat heroChat = m_catalogue.m_herosChat.GetHeroChat(heroID);
            if (heroChat == null || account.m_chatted.Add(heroID) == false)
            {
                Send(connection, Answer(request, NetErrorDefine.Unknown));
                return;
            }

            heroChat.InsertChat(account.m_userIndex, account.m_playerInfo.m_nickname, gamePoint, chat);
            SendPacket reply = Answer(request, NetErrorDefine.Success);
            reply.Write(heroID);
            reply.Write(heroChat);
            Send(connection, reply);
        }

        /// <summary>A client that reports hacking is blocked from logging in again.</summary>
        void OnFindHack(Connection connection, Account account, ReceivePacket request)
        {
            account.m_hackReports.Add(request.ReadString());
            account.m_blocked = true;
        }
    }
}
