/*
 * Holds one friend's profile, adding a last heart time and a last use time to the shared user
 * fields. SetInfo fills every field under the lock inherited from UserInfo. The packet methods add
 * only the heart time after the base fields, so the use time is never serialized.
 */
using System;
using VallaDor;

namespace GameServer
{
public class FriendInfo : UserInfo
{
	//==============================
	// Properties
	#region PROPERTIES
	public DateTime m_lastHeartDateTime
	{
		get; protected set;
	}
	
	public DateTime m_lastUseDateTime
	{
		get; protected set;
	}
	#endregion

	//==============================
	// Methods
	#region METHODS
	public FriendInfo()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public void SetInfo(uint userIndex, string id, string nickname, byte level,
			DateTime lastHeartDateTime, DateTime lastUseDateTime)
	{
		lock (m_asyncObject) {
			m_userIndex = userIndex;
			m_id = id;
			m_nickname = nickname;
			m_level = level;
			m_lastHeartDateTime = lastHeartDateTime;
			m_lastUseDateTime = lastUseDateTime;
		}
	}

	public override void WriteToPacket(SendPacket packet)
	{
		lock (m_asyncObject) {
			base.WriteToPacket(packet);
			packet.Write(m_lastHeartDateTime);
		}
	}

	public override void ReadFromPacket(ReceivePacket packet)
	{
		lock (m_asyncObject) {
			base.ReadFromPacket(packet);
			m_lastHeartDateTime = packet.ReadDateTime();
		}
	}
	#endregion
}
}
