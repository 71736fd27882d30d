/*
 * Stand-in server plumbing shared by the login and game server stand-ins: a TCP listener on
 * 127.0.0.1, on a port the system picks, that whoever hosts it polls (Poll), so requests are
 * answered on the host's own thread.
 * It frames packets exactly as VallaDor's NetClient does (size, id, hash, unique, encrypted body),
 * answers the engine handshake (Auth) and hands every other packet to the server. A reply carries
 * the unique of the request it answers, so the client's waiting handler gets it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using VallaDor;

namespace StandIn
{
    public class Connection
    {
        public Socket m_socket;
        public byte[] m_buffer = new byte[NetClient.m_receiveBufferSize];
        public int m_length;
        /// <summary>The user this connection logged in as, 0 before that.</summary>
        public uint m_userIndex;
    }

    public abstract class ServerBase : IDisposable
    {
        TcpListener m_listener;
        protected List<Connection> m_connections = new List<Connection>();

        /// <summary>How many packets the server has sent.</summary>
        public int m_sentCount { get; private set; }

        /// <summary>The port the system gave the listener, so each run has its own server.</summary>
        public int m_listenPort { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        protected ServerBase()
        {
            m_listener = new TcpListener(IPAddress.Loopback, 0);
            m_listener.Start();
        }

        public void Dispose()
        {
            foreach (Connection connection in m_connections) connection.m_socket.Close();
            m_connections.Clear();
            m_listener.Stop();
        }

        /// <summary>Accepts waiting connections and answers every whole packet that has arrived.</summary>
        public void Poll()
        {
            while (m_listener.Pending())
            {
                m_connections.Add(new Connection { m_socket = m_listener.AcceptSocket() });
            }

            foreach (Connection connection in m_connections.ToArray())
            {
                try
                {
                    Receive(connection);
                }
                catch (SocketException)
                {
                    Close(connection);
                }
            }
        }

        void Receive(Connection connection)
        {
            Socket socket = connection.m_socket;
            if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
            {
                Close(connection);
                return;
            }

            while (socket.Available > 0)
            {
                connection.m_length += socket.Receive(connection.m_buffer, connection.m_length, connection.m_buffer.Length - connection.m_length, SocketFlags.None);
            }

            while (connection.m_length > 2)
            {
                int size = BitConverter.ToUInt16(connection.m_buffer, 0);
                if (size == 0 || connection.m_length < size)
                    break;

                ReceivePacket packet = ReceivePacket.Create();
                packet.Init();
                packet.SetBuffer(connection.m_buffer, 0, size);
                packet.ReadHeaderWithDecrypt();
                Buffer.BlockCopy(connection.m_buffer, size, connection.m_buffer, 0, connection.m_length - size);
                connection.m_length -= size;

                if (packet.GetID() == (ushort)SystemProtocol.Auth)
                {
                    OnAuth(connection, packet);
                }
                else
                {
                    OnPacket(connection, packet);
                }
                packet.Release();
            }
        }

        void Close(Connection connection)
        {
            m_connections.Remove(connection);
            connection.m_socket.Close();
            OnClose(connection);
        }

        void OnAuth(Connection connection, ReceivePacket request)
        {
            int version = request.ReadInt32();
            long clientTick = request.ReadInt64();

            SendPacket reply = Reply(request);
            if (version != (int)SystemProtocolVersion.Version)
            {
                reply.Write((byte)EngineErrorDefine.InvalidProtocolVersion);
            }
            else
            {
                reply.Write((byte)EngineErrorDefine.Success);
                reply.Write(clientTick);
                reply.Write(DateTime.Now);
            }
            Send(connection, reply);
        }

        /// <summary>A packet with the request's id and unique, to answer it.</summary>
        protected static SendPacket Reply(ReceivePacket request)
        {
            SendPacket packet = SendPacket.Create();
            packet.SetID(request.GetID());
            packet.SetUnique(request.m_unique);
            return packet;
        }

        /// <summary>A packet the server sends of its own accord.</summary>
        protected static SendPacket Push(ushort id)
        {
            SendPacket packet = SendPacket.Create();
            packet.SetID(id);
            packet.SetUnique(0);
            return packet;
        }

        protected void Send(Connection connection, SendPacket packet)
        {
            packet.WriteHeaderWithEncrypt();
            ++m_sentCount;
            try
            {
                connection.m_socket.Send(packet.GetBuffer(), 0, packet.GetBufferSize(), SocketFlags.None);
            }
            catch (SocketException)
            {
            }
            packet.Release();
        }

        protected abstract void OnPacket(Connection connection, ReceivePacket packet);

        protected virtual void OnClose(Connection connection)
        {
        }
    }
}
