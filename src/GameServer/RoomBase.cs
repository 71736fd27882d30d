/*
 * Abstract base for rooms, holding an index, a state that starts at Blank, and a lock for
 * subclasses; the packet methods are empty virtuals for subclasses to override.
 */
using VallaDor;

namespace GameServer
{
public abstract class RoomBase : IPacketSerialize
{
	//==============================
	// Types
	#region TYPES
	public enum State : byte
	{
		Blank		= 0,
		Ready		= 1,
		Loading		= 2,
		Playing		= 3,
	}
	#endregion

	//==============================
	// Properties
	#region PROPERTIES
	public int		m_roomIndex		{ get; protected set; }
	public State	m_state			{ get; protected set; }

	protected object m_asyncObject;
	#endregion

	//==============================
	// Methods
	#region METHODS
	protected RoomBase()
	{
		m_asyncObject = new object();
		m_state = State.Blank;
	}

	public virtual void WriteToPacket(SendPacket packet)
	{
	}

	public virtual void ReadFromPacket(ReceivePacket packet)
	{
	}
	#endregion
}
}
