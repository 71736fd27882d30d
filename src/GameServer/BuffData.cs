/*
 * Defines buff metadata. BuffData holds a buff's id, name, stacking group, priority, duration,
 * tick interval and removal rule, while BuffInfo and BuffsInfo are empty classes. Only the id and
 * the name are sent over the network.
 */
namespace GameServer
{
	public class BuffInfo
	{
		public BuffInfo()
		{
		}
	}

	public class BuffsInfo
	{
		public BuffsInfo()
		{
		}
	}

	public class BuffData : VallaDor.IPacketSerialize
	{
		/// <summary>
		/// The id is fixed here; SetInfo fills every other field.
		/// </summary>
		public BuffData(ushort id)
		{
			this.m_id = id;
		}

		public ushort		m_id		{ get; protected set; }
		public string		m_name		{ get; protected set; }
		public bool			m_debuff	{ get; protected set; }	// 공격의 대상에게 주면 buff, 시전자에게 주면 debuff

		public ushort		m_group		{ get; protected set; }			// 같은 group으로 지정된 버프는 중첩되지 않는다
		public ushort		m_priority	{ get; protected set; }			// 높은 값이 최우선

		public float		m_time		{ get; protected set; }
		public float		m_dot_effect_time	{ get; protected set; }	// dot, hot 효과 발동 간격

		public bool			m_disable_on_damage	{ get; protected set; }	// 해당 대상이 데미지를 입으면 버프 해제됨.

		public string		m_particle_name	{ get; protected set; }		// for client

		public void SetInfo(string name, bool debuff, ushort group, ushort priority, float time, float dot_effect_time, bool disable_on_damage, string particle_name)
		{
			this.m_name						= name;
			this.m_debuff					= debuff;
			this.m_group					= group;
			this.m_priority					= priority;
			this.m_time						= time;
			this.m_dot_effect_time			= dot_effect_time;
			this.m_disable_on_damage		= disable_on_damage;
			this.m_particle_name			= particle_name;
		}

		/// <summary>
		/// Only the id and name are serialized, in that order; all other fields must be set locally
		/// through SetInfo.
		/// </summary>
		public void	WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(this.m_id);
			packet.Write(this.m_name);
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			this.m_id						= packet.ReadUInt16();
			this.m_name						= packet.ReadString();
		}
	}
}
