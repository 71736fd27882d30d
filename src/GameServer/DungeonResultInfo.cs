using System;
using System.Collections.Generic;
using VallaDor;

namespace GameServer
{
	/// <summary>
	/// 던전을 클리어한 결과를 가지고 있습니다.
	/// </summary>
	public class DungeonResultInfo : IPacketSerialize
	{
		private object m_asyncObject;

		/// <summary>
		/// 클리어한 던전의 아이디.
		/// </summary>
		public UInt16 m_dungeonID;

		/// <summary>
		/// 클리어 한 정도.
		/// </summary>
		public Byte m_clearLevel;

		/// <summary>
		/// 얻은 경험치
		/// </summary>
		public UInt32 m_exp;

		/// <summary>
		/// 전체 영웅들이 얻은 경험치.
		/// </summary>
		public UInt32 m_heroExp;

		/// <summary>
		/// 영웅 하나가 얻은 경험치.
		/// </summary>
		public UInt32 m_eachHeroExp;

		/// <summary>
		/// 얻은 코인
		/// </summary>
		public Int64 m_coin;

		/// <summary>
		/// 얻은 아이템 리스트. (아이템 id)
		/// </summary>
		public List<UInt16> m_itemList;

		public DungeonResultInfo()
		{
			m_asyncObject = new object();
			m_itemList = new List<ushort>();

			Init();
		}

		public void Init()
		{
			m_dungeonID = 0;
			m_clearLevel = 0;
			m_exp = 0;
			m_heroExp = 0;
			m_eachHeroExp = 0;
			m_coin = 0;
			m_itemList.Clear();
		}

		public void WriteToPacket( SendPacket packet )
		{
			lock (m_asyncObject) {
				packet.Write( m_dungeonID );
				packet.Write( m_clearLevel );
				packet.Write( m_exp );
				packet.Write( m_heroExp );
				packet.Write( m_eachHeroExp );
				packet.Write( m_coin );
				packet.Write( m_itemList );
			}
		}

		public void ReadFromPacket( ReceivePacket packet )
		{
			lock (m_asyncObject) {
				m_dungeonID = packet.ReadUInt16();
				m_clearLevel = packet.ReadByte();
				m_exp = packet.ReadUInt32();
				m_heroExp = packet.ReadUInt32();
				m_eachHeroExp = packet.ReadUInt32();
				m_coin = packet.ReadInt64();

				m_itemList.Clear();
				packet.Read( m_itemList );
			}
		}
	} // class DungeonResultInfo
} // namespace GameServer
