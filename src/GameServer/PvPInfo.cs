/*
 * Tracks a player's PvP standing: rank, battle point, a play counter capped at three, three
 * opponent slots and a record list. The opponent for the current match is remembered by user index
 * and looked up among the slots. That index is not part of the packet format.
 */
using System;
using VallaDor;

namespace GameServer
{
public class PvPInfo : IPacketSerialize
{
	//==============================
	// Properties
	#region PROPERTIES
	public uint					m_rank				{ get; protected set; }
	public uint					m_battlePoint		{ get; protected set; }
	public byte					m_playCount			{ get; protected set; }
	public DateTime				m_lastDateTime		{ get; protected set; }
	public PvPPlayerInfo[]		m_pvpPlayersInfo	{ get; protected set; }
	public PvPRecords			m_pvpRecords		{ get; protected set; }
	public uint					m_currentPvPUserIndex {	get; protected set; }

	
	private object m_asyncObject;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public PvPInfo()
	{
		m_asyncObject = new object();
		m_pvpPlayersInfo = new PvPPlayerInfo[3];
		for (int i = 0; i < m_pvpPlayersInfo.Length; i++) {
			m_pvpPlayersInfo[i] = new PvPPlayerInfo();
		}
		m_pvpRecords = new PvPRecords();
		m_currentPvPUserIndex = 0;
		Init();
	}

	public void Init()
	{
		lock (m_asyncObject) {
			// A fresh or reset rank is uint.MaxValue; Init leaves the opponent slots untouched and
			// only resets the scalar fields and the records.
			m_rank = uint.MaxValue;
			m_battlePoint = 0;
			m_playCount = 0;
			m_lastDateTime = DateTime.Now;
			m_currentPvPUserIndex = 0;
		}

		m_pvpRecords.Init();
	}

	/// <summary>
	/// Linear search over the three slots that returns the first whose user index matches, or null.
	/// </summary>
	public PvPPlayerInfo GetPlayerInfo(uint userIndex)
	{
		for (int i = 0; i < m_pvpPlayersInfo.Length; i++) {
			if (m_pvpPlayersInfo[i].m_userIndex == userIndex)
				return m_pvpPlayersInfo[i];
		}
		return null;	
	}

	public PvPPlayerInfo GetCurrentPvPPlayerInfo()
	{
		return ( GetPlayerInfo(m_currentPvPUserIndex) );
	}

	public void SetCurrentPvPUserIndex(uint userIndex)
	{
		m_currentPvPUserIndex = userIndex;
	}
	
	/// <summary>
	/// Refuses once the count reaches GetMaxPlayCount, 3, so GetRemainPlayCount steps 3, 2, 1, 0.
	/// </summary>
	public bool IncreasePlayCount()
	{
		if (m_playCount >= GetMaxPlayCount())
			return false;
		m_playCount++;
		return true;
	}

	public int GetMaxPlayCount()
	{
		return 3;
	}

	public int GetRemainPlayCount()
	{
		return (GetMaxPlayCount() - m_playCount);
	}

	public void WriteToPacket(SendPacket packet)
	{
		lock (m_asyncObject) {
			packet.Write(m_rank);
			packet.Write(m_battlePoint);
			packet.Write(m_playCount);
			packet.Write(m_lastDateTime);
			// Slots go out in array order and are read back into the same preallocated objects, so
			// the slot count of 3 must match on both sides.
			for (int i = 0; i < m_pvpPlayersInfo.Length; i++) {
				packet.Write(m_pvpPlayersInfo[i]);
			}
			packet.Write(m_pvpRecords);
		}
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
		lock (m_asyncObject) {
			m_rank = packet.ReadUInt32();
			m_battlePoint = packet.ReadUInt32();
			m_playCount = packet.ReadByte();
			m_lastDateTime = packet.ReadDateTime();
			for (int i = 0; i < m_pvpPlayersInfo.Length; i++) {
				packet.Read(m_pvpPlayersInfo[i]);
			}
			packet.Read(m_pvpRecords);
		}
	}
	#endregion
}
}
