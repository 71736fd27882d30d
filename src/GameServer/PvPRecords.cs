/*
 * Holds a list of PvP records; its packet methods write and read nothing, so the list is never
 * carried in PvPInfo's packets.
 */
using System.Collections.Generic;
using VallaDor;

namespace GameServer
{
public class PvPRecords : IPacketSerialize
{
	//==============================
	// Fields
	#region FIELDS
	public List<PvPRecord>	m_recordList;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public PvPRecords()
	{
		m_recordList = new List<PvPRecord>();
	}

	public void Init()
	{
	}

	public void WriteToPacket(SendPacket packet)
	{
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
	}
	#endregion
}
}
