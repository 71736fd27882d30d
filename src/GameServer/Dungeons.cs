using System;
using System.Collections.Generic;
using System.Linq;
using VallaDor;

namespace GameServer
{
	/// <summary>
	/// 던전 정보들을 관리하는 객체.
	/// </summary>
	public class Dungeons : IPacketSerialize
	{
		public Dungeons()
		{
			m_asyncObject = new object();

			m_dungeonMap = new Dictionary<UInt16, DungeonInfo>();
		}

		/// <summary>
		/// dungeonID, 던전정보.
		/// </summary>
		public Dictionary<UInt16, DungeonInfo> m_dungeonMap { get; protected set; }

		public void Init()
		{
			lock (m_asyncObject) {
				m_dungeonMap.Clear();
			}
		}

		/// <summary>
		/// 던전 정보를 가져옵니다.
		/// </summary>
		/// <param name="dungeonID">던전의 아이디</param>
		public DungeonInfo GetInfo( UInt16 dungeonID )
		{
			DungeonInfo result;
			lock (m_asyncObject) {
				if (!m_dungeonMap.TryGetValue( dungeonID, out result )) {
					return null;
				}
			}

			return result;
		}

		public bool OpenNextDungeon(UInt16 dungeonID)
		{
			return OpenDungeon( ( UInt16 )( dungeonID + 1 ) );
		}

		public bool OpenDungeon( UInt16 dungeonID )
		{
			lock (m_asyncObject) {
				DungeonInfo dungeonInfo = GetInfo( dungeonID );
				if (dungeonInfo != null) {
					// 이미 열려있음.
					return false;
				}

				// 아직 열려있지 않음.
				DungeonData dungeonData = ServerData.Instance.m_dungeonsData.GetData(dungeonID);
				if (dungeonData == null) {
					// 던전 데이터가 없음.
					return false;
				}

				dungeonInfo = new DungeonInfo();
				dungeonInfo.SetInfo(dungeonID, 0);
				m_dungeonMap.Add( dungeonInfo.m_dungeonData.m_id, dungeonInfo );
			}

			return true;
		}

		/// <summary>
		/// 마지막으로 클리어한 던전의 id를 가져옵니다.
		/// </summary>
		/// <returns>마지막으로 클리어한 던전의 id</returns>
		public UInt16 GetLastClearDungeonID()
		{
			UInt16 lastDungeonID = 0;
			lock (m_asyncObject) {
				foreach (KeyValuePair<UInt16, DungeonInfo> item in m_dungeonMap) {

					// 클리어 하지 않은 던전은 제외
					if(item.Value.IsClear() == false)
					{
						continue;
					}

					// 가장 큰 던전 id를 저장.
					if(item.Value.m_dungeonData.m_id > lastDungeonID)
					{
						lastDungeonID = item.Value.m_dungeonData.m_id;
					}
				}
			}

			return lastDungeonID;
		}

		/// <summary>
		/// 현재 열려있는 던전 page를 가져옵니다.
		/// </summary>
		/// <returns>현재 열려있는 던전의 page. 던전이 하나도 없으면 0</returns>
		public int GetCurrentDungeonPage()
		{
			UInt16 minID = UInt16.MaxValue;
			UInt16 maxID = 0;
			lock (m_asyncObject) {
				foreach (KeyValuePair<UInt16, DungeonInfo> item in m_dungeonMap) {

					// 클리어 하지 않은 던전은 제외
					if (item.Value.IsClear() == false) {
						continue;
					}

					// 가장 작은 id를 저장.
					if (item.Value.m_dungeonData.m_id < minID) {
						minID = item.Value.m_dungeonData.m_id;
					}

					// 가장 큰 id를 저장.
					if (item.Value.m_dungeonData.m_id > maxID) {
						maxID = item.Value.m_dungeonData.m_id;
					}
				}
			}

			// 던전이 하나도 없는 경우 0 리턴
			if (maxID == 0) {
				return 0;
			}

			// 한 페이지 당 item의 수가 6개이므로 6으로 나눠줌.
			int page = ( maxID - minID + 1 ) / 6;

			return page;
		}

		public void WriteToPacket( SendPacket packet )
		{
			lock (m_asyncObject) {
				packet.Write( m_dungeonMap.Count );

				foreach (KeyValuePair<UInt16, DungeonInfo> item in m_dungeonMap) {
					item.Value.WriteToPacket( packet );
				}
			}
		}

		public void ReadFromPacket( ReceivePacket packet )
		{
			lock (m_asyncObject) {
				m_dungeonMap.Clear();

				int count = packet.ReadInt32();
				for (int i = 0; i < count; i++) {
					DungeonInfo dungeonInfo = new DungeonInfo();
					dungeonInfo.ReadFromPacket( packet );
					if (dungeonInfo.m_dungeonData != null)
						m_dungeonMap.Add( dungeonInfo.m_dungeonData.m_id, dungeonInfo );
				}
			}
		}

		private object m_asyncObject;
	} // class Dungeons
} // namespace GameServer
