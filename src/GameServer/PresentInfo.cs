/*
 * Describes one gift as a kind, a sub-kind value and an amount. Typed setters overwrite all three
 * fields under a lock. Typed getters return zero or false when the stored kind differs, so one
 * object holds one kind of gift at a time.
 */
using System;
using VallaDor;

namespace GameServer
{
public class PresentInfo : IPacketSerialize
{
	//==============================
	// Types
	#region TYPES
	public enum Type : byte
	{
		None,
		Coin,
		Food,
		Cash,
		Hero,
		Item
	}
	#endregion

	//==============================
	// Properties
	#region PROPERTIES
	public Type			m_type		{ get; protected set; }
	public uint			m_subType	{ get; protected set; }
	public uint			m_count		{ get; protected set; }

	private object m_asyncObject;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public PresentInfo()
	{
		m_asyncObject = new object();
		Init();
	}

	public PresentInfo(Type type, uint subType, uint count)
	{
		m_asyncObject = new object();
		lock (m_asyncObject) {
			m_type = type;
			m_subType = subType;
			m_count = count;
		}
	}

	public void Init()
	{
		lock (m_asyncObject) {
			m_type = Type.None;
			m_subType = 0;
			m_count = 0;
		}
	}

	/// <summary>
	/// Stores the byte as a Type exactly as given and takes no lock; the typed setters are the
	/// locked path.
	/// </summary>
	public void SetRaw(byte type, uint subType, uint count)
	{
		m_type = (Type)type;
		m_subType = subType;
		m_count = count;
	}

	public uint GetCoin()
	{
		if (m_type != Type.Coin)
			return 0;
		return m_count;
	}

	public void SetCoin(uint coin)
	{
		lock (m_asyncObject) {
			m_type = Type.Coin;
			m_subType = 0;
			m_count = coin;
		}
	}

	public uint GetFood()
	{
		if (m_type != Type.Food)
			return 0;
		return m_count;
	}

	public void SetFood(uint food)
	{
		lock (m_asyncObject) {
			m_type = Type.Food;
			m_subType = 0;
			m_count = food;
		}
	}

	public uint GetCash()
	{
		if (m_type != Type.Cash)
			return 0;
		return m_count;
	}

	public void SetCash(uint cash)
	{
		lock (m_asyncObject) {
			m_type = Type.Cash;
			m_subType = 0;
			m_count = cash;
		}
	}

	/// <summary>
	/// For heroes the sub-kind field holds the hero ID, narrowed to ushort on the way out.
	/// </summary>
	public bool GetHero(out ushort id, out uint count)
	{
		if (m_type != Type.Hero) {
			id = 0;
			count = 0;
			return false;
		}
		id = (ushort)m_subType;
		count = m_count;
		return true;
	}

	public void SetHero(ushort id, uint count)
	{
		lock (m_asyncObject) {
			m_type = Type.Hero;
			m_subType = id;
			m_count = count;
		}
	}

	/// <summary>
	/// Item and None fall through to -1; Hero maps to 5.
	/// </summary>
	public int GetIconIndex()
	{
		switch (m_type) {
		case Type.Coin:
			return 0;
		case Type.Food:
			return 1;
		case Type.Cash:
			return 2;
		case Type.Hero:
			return 5;
		}
		return -1;
	}

	public void WriteToPacket(SendPacket packet)
	{
		lock (m_asyncObject) {
			// The wire format is one byte for the type followed by subType and count as uint,
			// matching ReadFromPacket.
			packet.Write((byte)m_type);
			packet.Write(m_subType);
			packet.Write(m_count);
		}
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
		lock (m_asyncObject) {
			m_type = (Type)packet.ReadByte();
			m_subType = packet.ReadUInt32();
			m_count = packet.ReadUInt32();
		}
	}
	#endregion
}
}
