/*
 * One PvP history entry: opponent user index, signed rank change, time, app version and a uint
 * replay value, serialized in that fixed order.
 */
using System;
using VallaDor;

namespace GameServer
{
public class PvPRecord : IPacketSerialize
{
	//==============================
	// Properties
	#region PROPERTIES
	public uint			m_otherUserIndex	{ get; protected set; }
	public int			m_rankChange		{ get; protected set; }
	public DateTime		m_pvpDateTime		{ get; protected set; }
	public AppVersion	m_version			{ get; protected set; }
	public uint			m_replayData		{ get; protected set; }
	#endregion

	//==============================
	// Methods
	#region METHODS
	public PvPRecord()
	{
		// The version object is created once here because ReadFromPacket fills it in place through
		// packet.Read instead of replacing it.
		m_version = new AppVersion();
	}
	public void Init()
	{
	}

	public void WriteToPacket(SendPacket packet)
	{
		packet.Write(m_otherUserIndex);
		packet.Write(m_rankChange);
		packet.Write(m_pvpDateTime);
		packet.Write(m_version);
		packet.Write(m_replayData);
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
		m_otherUserIndex = packet.ReadUInt32();
		m_rankChange = packet.ReadInt32();
		m_pvpDateTime = packet.ReadDateTime();
		packet.Read(m_version);
		m_replayData = packet.ReadUInt32();
	}
	#endregion
}
}
