/*
 * Round-trips values through the packet library's send and receive classes without sockets.
 * OverTheWire gives a send packet a unique value, encrypts its header, copies only the bytes in
 * use and reads them back as a receiver would. The tests then read values in the order they were
 * written, so a wrong size in any read shifts every later one. One test checks that a changed byte
 * makes ReadHeaderWithDecrypt throw. The last test checks that the secure wrappers return their
 * values without storing the plain bytes.
 */
using System;
using GameServer;
using VallaDor;
using Xunit;

public class PacketTests
{
    // Frames a packet the way NetClient.Send puts it on the wire and ReceiveCallback takes it off.
    static ReceivePacket OverTheWire(SendPacket sendPacket)
    {
        // A generated unique value lets the round-trip test check that m_unique survives the trip.
        sendPacket.GenerateUnique();
        sendPacket.WriteHeaderWithEncrypt();
        // A separate copy keeps the receiver from sharing the sender's buffer.
        byte[] wire = new byte[sendPacket.GetBufferSize()];
        Array.Copy(sendPacket.GetBuffer(), wire, wire.Length);

        ReceivePacket receivePacket = ReceivePacket.Create();
        receivePacket.Init();
        // The frame length is read from the first two bytes, as the receiving side does.
        receivePacket.SetBuffer(wire, 0, BitConverter.ToUInt16(wire, 0));
        receivePacket.ReadHeaderWithDecrypt();
        return receivePacket;
    }

    [Fact]
    public void PlayerInfoSurvivesTheEncryptedWireFormat()
    {
        PlayerInfo sent = new PlayerInfo();
        sent.SetUserIndex(7);
        // A coin value of 123456789012 is beyond Int32's range, so reading it back checks that the
        // 64-bit field survives.
        sent.SetInfo("닉네임", 3, 150, 20, 123456789012L, 40, 5, 0, 1, 900, 12);

        SendPacket sendPacket = SendPacket.Create();
        sendPacket.SetID((ushort)GameServerProtocol.UserInfo);
        sendPacket.Write(sent);
        ReceivePacket receivePacket = OverTheWire(sendPacket);

        PlayerInfo received = new PlayerInfo();
        receivePacket.Read(received);
        Assert.Equal((ushort)GameServerProtocol.UserInfo, receivePacket.GetID());
        Assert.Equal(sendPacket.m_unique, receivePacket.m_unique);
        Assert.Equal(7u, received.m_userIndex);
        Assert.Equal("닉네임", received.m_nickname);
        Assert.Equal(123456789012L, received.m_coin);
        Assert.Equal(900u, received.m_topGamePoint);
    }

    [Fact]
    public void RoomsRecordsAndHeroCataloguesReadBackWhatTheyWrite()
    {
        BattleServer.Room room = new BattleServer.Room();
        BattleServer.PlayerInfo player = new BattleServer.PlayerInfo();
        // Only seat 1 is filled, so seat 0 must read back as null.
        player.SetInfo("방장", 3, 10, 0, 5, 6);
        room.SetUser(1, player);
        HeroData newHero = new HeroData();
        newHero.SetInfo(7, "새 영웅", "설명", HeroData.UseType.Hero, 100, 0, 1, 0, "New");

        SendPacket sendPacket = SendPacket.Create();
        sendPacket.SetID(1);
        sendPacket.Write(room);
        sendPacket.Write(new PvPRecord());
        // A count of 1 comes before the single hero entry.
        sendPacket.Write((ushort)1);
        sendPacket.Write(newHero);
        // The trailing 42 reads back only if every read before it used exactly the bytes that were
        // written.
        sendPacket.Write(42);
        ReceivePacket receivePacket = OverTheWire(sendPacket);

        // An empty seat stays empty, and a hero the catalogue lacks is added to it.
        BattleServer.Room received = new BattleServer.Room();
        receivePacket.Read(received);
        Assert.Null(received.GetUser(0));
        Assert.Equal("방장", received.GetUser(1).m_nickname);
        // Read into an instance that is thrown away, only to move the read position past the
        // record.
        receivePacket.Read(new PvPRecord());
        HerosData heros = new HerosData();
        receivePacket.Read(heros);
        Assert.Equal(7, heros.GetData(7).m_hero_id);
        Assert.Equal("새 영웅", heros.GetData(7).m_name);
        Assert.Equal(42, receivePacket.ReadInt32());
    }

    [Fact]
    public void TamperedPacketIsRefused()
    {
        SendPacket sendPacket = SendPacket.Create();
        sendPacket.SetID(1);
        sendPacket.Write(42);
        sendPacket.WriteHeaderWithEncrypt();
        byte[] wire = new byte[sendPacket.GetBufferSize()];
        Array.Copy(sendPacket.GetBuffer(), wire, wire.Length);
        // XOR with 0x40 flips one bit three bytes from the end. Any such change must make
        // ReadHeaderWithDecrypt throw.
        wire[wire.Length - 3] ^= 0x40;

        ReceivePacket receivePacket = ReceivePacket.Create();
        receivePacket.Init();
        receivePacket.SetBuffer(wire, 0, wire.Length);
        Assert.Throws<InvalidPacketException>(() => receivePacket.ReadHeaderWithDecrypt());
    }

    [Fact]
    public void SecureWrappersKeepTheirValueButNotInPlainBytes()
    {
        SecureInt32 money = new SecureInt32();
        // A negative value checks that the sign survives the wrapper.
        money.value = -123456;
        SecureFloat time = new SecureFloat();
        time.value = 930.5f;
        SecureByte kill = new SecureByte();
        kill.value = 1;

        Assert.Equal(-123456, money.value);
        Assert.Equal(930.5f, time.value);
        Assert.Equal(1, kill.value);

        // Reads the private m_buffer by reflection to see how the value is stored.
        byte[] stored = (byte[])typeof(SecureInt32).GetField("m_buffer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(money);
        // The first four stored bytes must differ from BitConverter's plain bytes for the same
        // value.
        Assert.NotEqual(BitConverter.GetBytes(-123456), stored[..4]);
    }
}
