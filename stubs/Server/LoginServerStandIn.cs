/*
 * Stand-in for the login server: a device that has an account gets its user index and a fresh
 * auth code for the game server; an unknown device, a blocked account or another protocol version
 * is refused with the protocol's error.
 */
using LoginServer;
using VallaDor;

namespace StandIn
{
    public class LoginServerStandIn : ServerBase
    {
        /// <summary>The port the code connects to.</summary>
        public const int m_port = 41000;
        Accounts m_accounts;

        public LoginServerStandIn(Accounts accounts)
        {
            m_accounts = accounts;
        }

        protected override void OnPacket(Connection connection, ReceivePacket request)
        {
            if (request.GetID() != (ushort)LoginServerProtocol.Login)
                return;

            int version = request.ReadInt32();
            string deviceID = request.ReadString();

            SendPacket reply = Reply(request);
            Account account;
            if (version != (int)LoginServerProtocolVersion.Version)
            {
                reply.Write((byte)NetErrorDefine.InvalidProtocolVersion);
            }
            else if (m_accounts.m_byDevice.TryGetValue(deviceID, out account) == false)
            {
                reply.Write((byte)NetErrorDefine.InvalidUserID);
            }
            else if (account.m_blocked)
            {
                reply.Write((byte)NetErrorDefine.BlockUser);
            }
            else
            {
                reply.Write((byte)NetErrorDefine.Success);
                reply.Write((int)account.m_userIndex);
                reply.Write(m_accounts.IssueAuthCode(account));
            }
            Send(connection, reply);
        }
    }
}
