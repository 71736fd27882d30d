/*
 * The client version a PvP record was played with: major, minor and revision, sent in that order.
 */
using VallaDor;

namespace GameServer
{
	public class AppVersion : IPacketSerialize
	{
		public ushort m_major;
		public ushort m_minor;
		public ushort m_revision;

		public void WriteToPacket(SendPacket packet)
		{
			packet.Write(m_major);
			packet.Write(m_minor);
			packet.Write(m_revision);
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			m_major = packet.ReadUInt16();
			m_minor = packet.ReadUInt16();
			m_revision = packet.ReadUInt16();
		}
	}
}
