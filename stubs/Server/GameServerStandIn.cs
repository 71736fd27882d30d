/*
 * Stand-in for the game server. A connection logs in with the auth code the login server issued
 * for that user and the protocol version; after that each request is answered from the user's
 * data in Accounts and from the catalogue of its own ServerData (heroes, items, dungeons, game
 * items), in the order the client's handlers read. Once logged in, the user gets the notice of the
 * day and the operator's standing notice; an admin notice a client sends goes to every user.
 * Check-alive compares the client's data hashes with the catalogue's own.
 */
using System;
using System.Collections.Generic;
using GameServer;
using VallaDor;

namespace StandIn
{
    public partial class GameServerStandIn : ServerBase
    {
        /// <summary>The port the code connects to.</summary>
        public const int m_port = 41001;

        /// <summary>The catalogue as the server has it, apart from the one the client reads into.</summary>
        class Catalogue : ServerData
        {
        }

        public string m_noticeText = "오늘의 공지 : 던전을 클리어하면 아이템을 얻을 수 있습니다.";
        public string m_adminNotice = "운영자 공지 : 서버 점검은 매주 목요일 오전에 진행됩니다.";

        Accounts m_accounts;
        ServerData m_catalogue = new Catalogue();
        Dictionary<ushort, Action<Connection, Account, ReceivePacket>> m_handlers = new Dictionary<ushort, Action<Connection, Account, ReceivePacket>>();

        public GameServerStandIn(Accounts accounts)
        {
            m_accounts = accounts;

            m_handlers[PacketID.USER_INFO] = OnUserInfo;
            m_handlers[PacketID.USER_CHECKALIVE] = OnCheckAlive;
            m_handlers[PacketID.SET_NICKNAME] = OnSetNickname;
            m_handlers[PacketID.ADMINNOTICE] = OnAdminNotice;
            m_handlers[PacketID.USER_LOGOUT] = OnLogout;
            RegisterLobby();
            RegisterGame();
        }

        protected override void OnPacket(Connection connection, ReceivePacket request)
        {
            if (request.GetID() == PacketID.USER_LOGIN)
            {
                OnLogin(connection, request);
                return;
            }

            Account account;
            Action<Connection, Account, ReceivePacket> handler;
            if (m_accounts.m_byIndex.TryGetValue(connection.m_userIndex, out account) && m_handlers.TryGetValue(request.GetID(), out handler))
            {
                handler(connection, account, request);
            }
        }

        void OnLogin(Connection connection, ReceivePacket request)
        {
            int version = request.ReadInt32();
            int userIndex = request.ReadInt32();
            long authCode = request.ReadInt64();

            SendPacket reply = Reply(request);
            Account account = m_accounts.Authenticate(userIndex, authCode);
            if (version != (int)GameServerProtocolVersion.Version)
            {
                reply.Write((byte)NetErrorDefine.InvalidProtocolVersion);
            }
            else if (account == null)
            {
                reply.Write((byte)NetErrorDefine.InvalidUserID);
            }
            else
            {
                connection.m_userIndex = account.m_userIndex;
                reply.Write((byte)NetErrorDefine.Success);
            }
            Send(connection, reply);
        }

        void OnUserInfo(Connection connection, Account account, ReceivePacket request)
        {
            bool total = request.ReadBoolean();

            SendPacket packet = Reply(request);
            packet.Write(account.m_playerInfo);
            Send(connection, packet);

            if (total == false)
                return;

            packet = Push(PacketID.HEROS);
            packet.Write(m_catalogue.m_herosData);
            packet.Write(account.m_heros);
            Send(connection, packet);

            packet = Push(PacketID.ITEMS);
            packet.Write(m_catalogue.m_itemsData);
            packet.Write(account.m_items);
            Send(connection, packet);

            packet = Push(PacketID.GAME_ITEMS);
            packet.Write(m_catalogue.m_gameItemsData);
            Send(connection, packet);

            packet = Push(PacketID.DUNGEONS);
            packet.Write(m_catalogue.m_dungeonsData);
            packet.Write(account.m_dungeons);
            Send(connection, packet);

            packet = Push(PacketID.PVP);
            WritePvPInfo(packet, account);
            Send(connection, packet);

            packet = Push(PacketID.GAMBLE_BOX);
            packet.Write(account.m_gambleBoxInfo);
            Send(connection, packet);

            packet = Push(PacketID.MISSIONS);
            packet.Write(m_catalogue.m_missionsData);
            packet.Write(new Missions());
            Send(connection, packet);

            Send(connection, Push(PacketID.LOGIN_COMPLETE));

            packet = Push(PacketID.NOTICETEXT);
            packet.Write(m_noticeText);
            Send(connection, packet);

            if (string.IsNullOrEmpty(m_adminNotice) == false)
            {
                packet = Push(PacketID.ADMINNOTICE);
                packet.Write(m_adminNotice);
                Send(connection, packet);
            }
        }

        bool HashesMatch(int gameItemsHash, int herosHash)
        {
            return gameItemsHash == m_catalogue.m_gameItemsData.GetHashCode() && herosHash == m_catalogue.m_herosData.GetHashCode();
        }

        void OnCheckAlive(Connection connection, Account account, ReceivePacket request)
        {
            int gameItemsHash = request.ReadInt32();
            int herosHash = request.ReadInt32();

            SendPacket reply = Reply(request);
            reply.Write(HashesMatch(gameItemsHash, herosHash) == false);
            Send(connection, reply);
        }

        void OnSetNickname(Connection connection, Account account, ReceivePacket request)
        {
            string nickname = request.ReadString();
            account.m_playerInfo.SetNickname(nickname);

            SendPacket reply = Reply(request);
            reply.Write((byte)NetErrorDefine.Success);
            reply.Write(nickname);
            Send(connection, reply);
        }

        void OnAdminNotice(Connection connection, Account account, ReceivePacket request)
        {
            string text = request.ReadString();
            foreach (Connection other in m_connections.ToArray())
            {
                if (other.m_userIndex == 0)
                    continue;

                SendPacket packet = Push(PacketID.ADMINNOTICE);
                packet.Write(text);
                Send(other, packet);
            }
        }

        void OnLogout(Connection connection, Account account, ReceivePacket request)
        {
            connection.m_userIndex = 0;
        }

        protected override void OnClose(Connection connection)
        {
            connection.m_userIndex = 0;
        }
    }
}
