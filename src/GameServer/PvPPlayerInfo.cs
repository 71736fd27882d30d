/*
 * Snapshot of one PvP opponent with up to five hero slots. Each slot i is either null or points at
 * pooled HeroInfo i, which reading fills in place. No HeroInfo is allocated after construction,
 * and a reference kept from an earlier read sees the new data.
 */
using VallaDor;

namespace GameServer
{
public class PvPPlayerInfo : IPacketSerialize
{
	//==============================
	// Properties
	#region PROPERTIES
	public uint							m_userIndex		{ get; protected set; }
	public byte							m_level			{ get; protected set; }
	public uint							m_rank			{ get; protected set; }
	public string						m_nickname		{ get; protected set; }
	public uint							m_battlePoint	{ get; protected set; }
	public string						m_pictureURL	{ get; protected set; }
	public HeroInfo[]					m_herosInfo		{ get; protected set; }
	private HeroInfo[]				m_herosInfoPool;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public PvPPlayerInfo()
	{
		m_herosInfo = new HeroInfo[5];
		m_herosInfoPool = new HeroInfo[5];
		for (int i = 0; i < m_herosInfoPool.Length; i++) {
			m_herosInfoPool[i] = new HeroInfo();
		}
	}

	/// <summary>
	/// Clears the visible slots only; the pooled objects survive for the next read.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < m_herosInfoPool.Length; i++) {
			m_herosInfo[i] = null;
		}
	}

	public void WriteToPacket(SendPacket packet)
	{
		packet.Write(m_userIndex);
		packet.Write(m_level);
		packet.Write(m_rank);
		packet.Write(m_nickname);
		packet.Write(m_battlePoint);
		packet.Write(m_pictureURL);
		
		// Each slot is preceded by a bool presence flag, so an empty slot costs one value and
		// ReadFromPacket can tell which slots to fill.
		for (int i = 0; i < m_herosInfo.Length; i++) {
			if (m_herosInfo[i] != null) {
				packet.Write(true);
				packet.Write(m_herosInfo[i]);
			} else {
				packet.Write(false);
			}
		}
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
		m_userIndex = packet.ReadUInt32();
		m_level = packet.ReadByte();
		m_rank = packet.ReadUInt32();
		m_nickname = packet.ReadString();
		m_battlePoint = packet.ReadUInt32();
		m_pictureURL = packet.ReadString();
		for (int i = 0; i < m_herosInfo.Length; i++) {
			bool exist = packet.ReadBoolean();
			if (exist) {
				m_herosInfo[i] = m_herosInfoPool[i];
				packet.Read(m_herosInfo[i]);
			} else {
				m_herosInfo[i] = null;
			}
		}
	}
	#endregion
}
}
