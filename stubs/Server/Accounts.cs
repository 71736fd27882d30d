/*
 * The stand-in servers' shared, in-memory user store: the accounts (by device id), the auth codes
 * the login server issued, and each user's game data, kept in the GameServer data classes. A few
 * users are there from the start, so that the PvP lobby has opponents; all but the beginner
 * ("player4") have played the prologue, and "blocked" is a blocked account.
 */
using System;
using System.Collections.Generic;
using GameServer;

namespace StandIn
{
    public class Account
    {
        public string m_deviceID;
        public uint m_userIndex;
        public bool m_blocked;
        public long m_authCode;

        public PlayerInfo m_playerInfo = new PlayerInfo();
        public Heros m_heros = new Heros();
        public Items m_items = new Items();
        public Dungeons m_dungeons = new Dungeons();
        public GambleBoxInfo m_gambleBoxInfo = new GambleBoxInfo();
        public uint m_battlePoint;
        public byte m_pvpPlayCount;
        public uint m_currentPvPUserIndex;
        /// <summary>The dungeon of the game the user is playing, 0 when none, and what it drops.</summary>
        public ushort m_playingDungeonID;
        public List<ushort> m_playingDrops = new List<ushort>();
        /// <summary>What the client reported of its own hacking.</summary>
        public List<string> m_hackReports = new List<string>();
        /// <summary>Skill levels by hero id * 10 + skill id; a skill not in it is at level 1.</summary>
        public Dictionary<int, byte> m_skillLevels = new Dictionary<int, byte>();
        /// <summary>The heroes whose chat the user already wrote in since their last game.</summary>
        public HashSet<ushort> m_chatted = new HashSet<ushort>();
    }

    public class Accounts
    {
        public Dictionary<string, Account> m_byDevice = new Dictionary<string, Account>();
        public Dictionary<uint, Account> m_byIndex = new Dictionary<uint, Account>();
        Random m_random = new Random();

        public Accounts()
        {
            Add("player1", "모험가", 50000, new ushort[] { 1, 2, 4 });
            Add("player2", "라이벌", 30000, new ushort[] { 3, 6 });
            // 고수 also holds the four equips that, with the two every user has, let a hero grow.
            Account master = Add("player3", "고수", 80000, new ushort[] { 2, 5 });
            for (ushort item = 3; item <= 6; ++item) master.m_items.Insert(item, 1);
            Add("player4", "초보", 1000, new ushort[] { 6 }, false);
            Add("blocked", "정지된유저", 0, new ushort[] { 1 }).m_blocked = true;
        }

        /// <summary>A user who has played the prologue (dungeon 1000) has the next dungeon open.</summary>
        public Account Add(string deviceID, string nickname, long coin, ushort[] heroIDs, bool prologueDone = true)
        {
            Account account = new Account { m_deviceID = deviceID, m_userIndex = (uint)(m_byIndex.Count + 1) };
            account.m_playerInfo.SetUserIndex(account.m_userIndex);
            account.m_playerInfo.SetID(deviceID);
            account.m_playerInfo.SetInfo(nickname, 1, 0, 300, coin, 100, 0, 0, 0, 0, account.m_userIndex);
            account.m_playerInfo.SetInfoEx(10, DateTime.Now, 0, DateTime.Now, DateTime.Now);
            account.m_battlePoint = 1000 + 100 * account.m_userIndex;

            bool inserted = false;
            foreach (ushort heroID in heroIDs)
            {
                account.m_heros.Insert(heroID, ref inserted);
                account.m_items.Insert((ushort)(3000 + heroID), 10);
            }
            account.m_items.Insert(1, 1);
            account.m_items.Insert(2, 1);
            account.m_dungeons.OpenDungeon(1000);
            if (prologueDone)
            {
                account.m_dungeons.GetInfo(1000).SetClearLevel(1);
                account.m_dungeons.OpenNextDungeon(1000);
            }

            m_byDevice.Add(deviceID, account);
            m_byIndex.Add(account.m_userIndex, account);
            return account;
        }

        public long IssueAuthCode(Account account)
        {
            account.m_authCode = ((long)m_random.Next() << 31) | (uint)m_random.Next();
            return account.m_authCode;
        }

        /// <summary>The account whose issued auth code this is, or null.</summary>
        public Account Authenticate(int userIndex, long authCode)
        {
            Account account;
            if (m_byIndex.TryGetValue((uint)userIndex, out account) && account.m_authCode != 0 && account.m_authCode == authCode)
                return account;
            return null;
        }
    }
}
