using System;
using VallaDor;

namespace GameServer
{
	/// <summary>
	/// 던전 정보를 가지고 있는 객체.
	/// 게임서버쪽에서 사용하기 위한 DungeonData를 가지고 있습니다.
	/// </summary>
	public class DungeonInfo : IPacketSerialize
	{
		public DungeonInfo()
		{
			m_asyncObject = new object();
			Init();
		}
		public DungeonInfo(DungeonData dungeonData)
		{
			m_asyncObject = new object();
			m_dungeonData = dungeonData;

			Init();
		}

		/// <summary>
		/// 던전의 정보.
		/// </summary>
		public DungeonData m_dungeonData { get; protected set; }

		/// <summary>
		/// 던전의 클리어 레벨.
		/// 0이면 클리어하지 않은 상태임.
		/// </summary>
		public byte m_clear_level { get; protected set; }

		public void Init()
		{
			lock (m_asyncObject) {
				m_clear_level = 0;
			}
		}

		/// <summary>
		/// 던전 정보 세팅.
		/// </summary>
		/// <param name="id">던전의 id</param>
		/// <param name="clear_level">던전의 클리어 레벨</param>
		/// <returns></returns>
		public bool SetInfo( ushort id, byte clear_level )
		{
			lock (m_asyncObject) {
				m_dungeonData = ServerData.Instance.m_dungeonsData.GetData( id );

				if (m_dungeonData == null) {
					return false;
				}

				m_clear_level = clear_level;
			}
			return true;
		}

		/// <summary>
		/// 던전 클리어 정도 세팅.
		/// 클리어한 경우 0이 아닌 클리어 정도를 세팅해줍니다.
		/// </summary>
		/// <param name="clear_level">클리어 정도</param>
		public void SetClearLevel( byte clear_level )
		{
			lock (m_asyncObject) {
				m_clear_level = clear_level;
			}
		}

		/// <summary>
		/// 해당 던전에 갈 수 있는지 체크합니다.
		/// </summary>
		/// <returns>true = 갈 수 있음, false = 아직 못감.</returns>
		public bool IsPossible()
		{
			// 갈 수 있는 조건(1회성 던전이면서 클리어하지 않은 경우만 갈 수 있음)
			if (m_dungeonData.m_type == DungeonData.Type.Once && m_clear_level > 0) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 해당 던전을 클리어 했는지 체크합니다.
		/// </summary>
		/// <returns>true = 클리어 했음, false = 클리어 하지 않았음.</returns>
		public bool IsClear()
		{
			// 클리어 레벨이 0보다 큰 경우에만 클리어한 것임.
			if (m_clear_level > 0) {
				return true;
			}

			return false;
		}

		public void WriteToPacket(SendPacket packet)
		{
			lock (m_asyncObject) {
				packet.Write( m_dungeonData.m_id );
				packet.Write( m_clear_level );
			}
		}

		public void ReadFromPacket(ReceivePacket packet)
		{
			lock (m_asyncObject) {
				// 던전의 id
				ushort id = packet.ReadUInt16();
				m_dungeonData = ServerData.Instance.m_dungeonsData.GetData( id );

				// 던전 클리어 정도.
				m_clear_level = packet.ReadByte();
			}
		}

		private object m_asyncObject;
	} // class DungeonInfo
} // namespace GameServer
