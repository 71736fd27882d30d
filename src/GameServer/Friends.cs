/*
 * Keeps a player's friend list and moves it over the network in pages of at most 50 entries.
 */
using System.Collections.Generic;
using VallaDor;

namespace GameServer
{
public class Friends
{
	//==============================
	// Properties
	#region PROPERTIES
	public List<FriendInfo> m_friendList
	{
		get; protected set;
	}

	private object m_asyncObject;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public Friends()
	{
		m_asyncObject = new object();
		m_friendList = new List<FriendInfo>(100);
	}

	public void Init()
	{
		lock (m_asyncObject) {
			m_friendList.Clear();
		}
	}

	/// <summary>
	/// Writes the total and page counts, then up to 50 friends starting at friendOffset; e.g. with
	/// 120 friends, offset 100 writes 20, sets the offset to 120 and returns false, while offset 0
	/// writes 50 and returns true. Both counts are written even when the page is empty.
	/// </summary>
	public bool Write(SendPacket packet, ref int friendOffset)
	{
		int totalCount = m_friendList.Count;
		int count = totalCount - friendOffset;
		if (count > 50) {
			count = 50;
		}

		packet.Write((ushort)totalCount);
		packet.Write((ushort)count);
		
		if (count <= 0) {
			return false;
		}
		
		int i = friendOffset;
		int max = friendOffset + 50;
		if (max > totalCount) {
			max = totalCount;
		}
		for (; i < max; i++) {
			m_friendList[i].WriteToPacket(packet);
		}
		friendOffset = i;
		
		return ( totalCount != i );
	}

	/// <summary>
	/// The total is read only to keep the stream aligned; entries are appended without clearing, so
	/// pages accumulate until Init.
	/// </summary>
	public void Read(ReceivePacket packet)
	{
		int totalCount = packet.ReadUInt16();
		int count = packet.ReadUInt16();
		int i = 0;
		for (i = 0; i < count; i++) {
			FriendInfo friend = new FriendInfo();
			friend.ReadFromPacket(packet);
			m_friendList.Add(friend);
		}
	}
	#endregion
}
}
