/*
 * Tests the packet library's NetClient over a real loopback TCP connection. Accept connects the
 * client to a listener on a free port and returns the server-side socket. Packet builds framed,
 * encrypted bytes for that socket to send, and ReceivedIds parses what the client sent back.
 * UpdateUntil pumps client.Update, which is where received packets reach their handlers, until a
 * condition holds. NoticeClient counts NOTICETEXT packets and deactivations so the tests can see
 * deliveries and disconnects.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using VallaDor;
using Xunit;

/// <summary>The packet library's client against a bare peer on this machine that frames packets as the servers do.</summary>
public class NetClientTests : EngineTest
{
    class NoticeClient : NetClient
    {
        /// <summary>
        /// Incremented by the NOTICETEXT handler only when Update processes such a packet.
        /// </summary>
        public int m_notices;
        public int m_deactivations;
        public NoticeClient() { RegisterPacketProcessFunction(PacketID.NOTICETEXT, packet => ++m_notices); }
        public override void OnUpdate() { }
        public override void OnActivate() { }
        public override void OnDeactivate() { ++m_deactivations; }
    }

    /// <summary>
    /// Port 0 lets the system pick a free port, which Accept reads back from LocalEndpoint.
    /// </summary>
    TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);

    public override void Dispose()
    {
        // Stops the listener so each test's port is released.
        m_listener.Stop();
        base.Dispose();
    }

    /// <summary>Connects the client to the peer and waits until it is active.</summary>
    Socket Accept(NetClient client)
    {
        m_listener.Start();
        Assert.True(client.Connect(new IPEndPoint(IPAddress.Loopback, ((IPEndPoint)m_listener.LocalEndpoint).Port)));
        Socket peer = m_listener.AcceptSocket();
        Assert.True(UpdateUntil(client, () => client.IsActive()));
        // Takes in the client's opening handshake, so that closing the peer ends the stream cleanly.
        peer.Receive(new byte[NetClient.m_receiveBufferSize]);
        return peer;
    }

    static byte[] Packet(ushort id, Action<SendPacket> write)
    {
        SendPacket packet = SendPacket.Create();
        packet.SetID(id);
        packet.SetUnique(0);
        write(packet);
        packet.WriteHeaderWithEncrypt();
        // Copies only the bytes in use, because the packet's buffer is larger than the framed
        // packet.
        return packet.GetBuffer()[..packet.GetBufferSize()];
    }

    /// <summary>The ids of the next packets the client sent, taken off the wire as the servers do.</summary>
    static List<ushort> ReceivedIds(Socket peer, int count)
    {
        byte[] buffer = new byte[NetClient.m_receiveBufferSize];
        int length = 0, size;
        List<ushort> ids = new List<ushort>();
        // With a 5 s timeout, Receive throws instead of hanging if the client sends fewer packets
        // than expected.
        peer.ReceiveTimeout = 5000;
        while (ids.Count < count)
        {
            length += peer.Receive(buffer, length, buffer.Length - length, SocketFlags.None);
            // The first two bytes hold the whole packet's size, header included. A packet is
            // parsed only once all of its bytes are buffered, and leftover bytes are moved to the
            // front. Example: with 30 bytes buffered and a size of 20, one packet is read and 10
            // bytes move down.
            while (length > 2 && length >= (size = BitConverter.ToUInt16(buffer, 0)))
            {
                ReceivePacket packet = ReceivePacket.Create();
                packet.Init();
                packet.SetBuffer(buffer, 0, size);
                packet.ReadHeaderWithDecrypt();
                ids.Add(packet.GetID());
                Buffer.BlockCopy(buffer, size, buffer, 0, length - size);
                length -= size;
            }
        }
        return ids;
    }

    static bool UpdateUntil(NetClient client, Func<bool> condition)
    {
        // At most 200 rounds of 10 ms, or about 2 s, before the condition is checked one last
        // time.
        for (int i = 0; i < 200 && condition() == false; ++i)
        {
            Thread.Sleep(10);
            client.Update();
        }
        return condition();
    }

    [Fact]
    public void PacketsFlowPastOneWithNoHandlerAndAReconnectStartsAFreshStream()
    {
        NoticeClient client = new NoticeClient();
        Socket peer = Accept(client);
        // Id 999 has no registered handler. The test expects Update to throw ArgumentException for
        // it and keeps pumping until the notice behind it is handled.
        peer.Send(Packet(999, packet => { }));
        peer.Send(Packet(PacketID.NOTICETEXT, packet => packet.Write("공지")));

        bool refused = false;
        for (int i = 0; i < 200 && client.m_notices == 0; ++i)
        {
            Thread.Sleep(10);
            try { client.Update(); }
            catch (ArgumentException) { refused = true; }
        }
        Assert.True(refused);
        Assert.Equal(1, client.m_notices);

        // The connection ends halfway through a packet; the next one starts clean.
        peer.Send(Packet(PacketID.NOTICETEXT, packet => packet.Write("끊김"))[..10]);
        peer.Close();
        Assert.True(UpdateUntil(client, () => client.m_deactivations == 1));
        // Reconnecting the same client and getting a second notice shows that the partial bytes
        // from the old connection were dropped.
        peer = Accept(client);
        peer.Send(Packet(PacketID.NOTICETEXT, packet => packet.Write("다시")));
        Assert.True(UpdateUntil(client, () => client.m_notices == 2));

        // A receive that ends after Dispose deactivates a client that has nothing left to mark.
        client.Dispose();
        client.Deactivate();
        peer.Close();
    }

    [Fact]
    public void SendGivesUpWhenThePeerStopsTakingData()
    {
        NoticeClient client = new NoticeClient();
        // Set on the listener before the connection is accepted, so the peer's receive side stays
        // small.
        m_listener.Server.ReceiveBufferSize = 4096;
        Socket peer = Accept(client);

        // The peer never reads. 200 packets of 60000 bytes, about 12 MB, are far more than the
        // socket buffers hold, so Send must report failure. It runs on a task so that a blocking
        // Send cannot stall the test beyond 30 s.
        Task<bool> sending = Task.Run(() =>
        {
            for (int i = 0; i < 200; ++i)
            {
                SendPacket packet = SendPacket.Create();
                packet.SetID(PacketID.NOTICETEXT);
                packet.Write(new byte[60000]);
                if (client.Send(packet) == false)
                    return true;
            }
            return false;
        });
        Assert.True(sending.Wait(30000), "Send never returned");
        Assert.True(sending.Result);
        peer.Close();
    }

    [Fact]
    public void ACompletedMissionTheClientDoesNotListIsPassedOver()
    {
        GameNetClient client = new GameNetClient();
        Socket peer = Accept(client);
        // Mission 999 is not in the client's list. LOGIN_COMPLETE must still bring the client to
        // COMPLETE, which shows the first packet did not stop processing.
        peer.Send(Packet(PacketID.MISSION_ACTION, packet => { packet.Write(true); packet.Write((ushort)999); }));
        peer.Send(Packet(PacketID.LOGIN_COMPLETE, packet => { }));
        Assert.True(UpdateUntil(client, () => client.m_state == GameNetClient.State.COMPLETE));
        peer.Close();
    }

    [Fact]
    public void RoomAndBattleRequestsCarryTheirIds()
    {
        GameNetClient client = new GameNetClient();
        Socket peer = Accept(client);
        client.RequestEnterRoom();
        client.RequestLeaveRoom();
        client.RequestGameLoadingState(50);
        client.RequestBuildUnit(0, UnityEngine.Vector3.zero, 0);
        client.RequestDestroyUnit(1);
        client.RequestChangeUnitState(1, 0, UnityEngine.Vector3.zero, 0);
        client.RequestDamage(1, 10f, 90f, false, 0);
        client.RequestHeal(1, 10f, 100f);

        // The eight requests must reach the wire in the order they were made, each with its own
        // id.
        Assert.Equal(new[] { PacketID.ENTER_ROOM, PacketID.LEAVE_ROOM, PacketID.GAME_LOADING_STATE, PacketID.BUILD_UNIT,
            PacketID.DESTROY_UNIT, PacketID.CHANGE_UNIT_STATE, PacketID.DAMAGE, PacketID.HEAL }, ReceivedIds(peer, 8));
        peer.Close();
    }
}
