/*
 * Holds whom the player recommended and a recommend-to-me counter, serialized under a lock as a
 * uint followed by an int.
 */
using VallaDor;

namespace GameServer
{
public class RecommendInfo : IPacketSerialize
{
	//==============================
	// Constants
	#region CONSTANTS
	public const int m_maxRecommendCount = 30;
	#endregion
	
	//==============================
	// Properties
	#region PROPERTIES
	public uint		m_recommendUserIndex			{ get; protected set; }
	public int		m_recommendToMeTotalCount		{ get; protected set; }
	
	private object m_asyncObject;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public RecommendInfo()
	{
		m_asyncObject = new object();
		m_recommendUserIndex = 0;
		m_recommendToMeTotalCount = 0;
	}
	
	public void Init()
	{
		lock (m_asyncObject) {
			m_recommendUserIndex = 0;
			// Init sets the counter to the cap of 30 while the constructor leaves it at 0, so the
			// two starting states differ.
			m_recommendToMeTotalCount = m_maxRecommendCount;
		}
	}
	
	public void WriteToPacket(SendPacket packet)
	{
		lock (m_asyncObject) {
			packet.Write(m_recommendUserIndex);
			packet.Write(m_recommendToMeTotalCount);
		}
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
		// Init runs before the lock is taken; both fields are then overwritten from the packet.
		Init();
		lock (m_asyncObject) {
			m_recommendUserIndex = packet.ReadUInt32();	
			m_recommendToMeTotalCount = packet.ReadInt32();
		}
	}
	#endregion
}
}
