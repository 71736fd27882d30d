/*
 * Abstract base for user records holding an index, a login ID, a nickname and a level, serialized
 * in that order. The constructor creates the lock object before calling the virtual Init. An
 * override of Init therefore runs before the derived constructor body and can already use
 * m_asyncObject.
 */
using System;
using VallaDor;

namespace GameServer
{
public abstract class UserInfo : IPacketSerialize 
{
	//==============================
	// Fields
	#region FIELDS
	public uint			m_userIndex		{ get; protected set; }
	public string		m_id			{ get; protected set; }
	public string		m_nickname		{ get; protected set; }
	public byte			m_level			{ get; protected set; }

	protected object m_asyncObject;
	#endregion
	
	//==============================
	// Methods
	#region METHODS
	public UserInfo()
	{
		m_asyncObject = new object();
		Init();
	}

	public virtual void Init()
	{
		m_userIndex = 0;
		m_id = String.Empty;
		m_nickname = String.Empty;
		m_level = 1;
	}

	public void SetUserIndex(uint userIndex)
	{
		lock (m_asyncObject) {
		m_userIndex = userIndex;
		}
	}
	
	public void SetID(string id)
	{
		lock (m_asyncObject) {
		m_id = id;
		}
	}
	
	public void SetNickname(string nickname)
	{
		lock (m_asyncObject) {
		m_nickname = nickname;
		}
	}

	/// <summary>
	/// Takes no lock itself; FriendInfo calls it inside its own lock.
	/// </summary>
	public virtual void WriteToPacket(SendPacket packet)
	{
		packet.Write(m_userIndex);
		packet.Write(m_id);
		packet.Write(m_nickname);
		packet.Write(m_level);
	}

	public virtual void ReadFromPacket(ReceivePacket packet)
	{
		m_userIndex = packet.ReadUInt32();
		m_id = packet.ReadString();
		m_nickname = packet.ReadString();
		m_level = packet.ReadByte();
	}
	#endregion
}
}
