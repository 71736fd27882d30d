/*
 * Keeps a player's owned heroes in a dictionary keyed by hero id, guarded by one lock. Insert
 * creates a HeroInfo at grade 0 and star 1 through HeroInfo.SetInfo, and it refuses id 0, unknown
 * ids and ids already present. The packet methods write and rebuild the whole collection as a
 * 16-bit count followed by each hero's own packet data.
 */
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Heros : VallaDor.IPacketSerialize
	{
		private object					m_asyncObject;
		
		public Dictionary<ushort, HeroInfo>	m_heroList	{ get; protected set; }		// key : 영웅 ID, value : HeroInfo
		
		public Heros()
		{
			m_asyncObject = new object();
			
			m_heroList = new Dictionary<ushort, HeroInfo>();
		}
		
		// 영웅 리스트 초기화
		public void Init()
		{
			lock(m_asyncObject)
			{
				m_heroList.Clear();
			}
		}
		
		// 해당 영웅 정보 얻기
		public HeroInfo GetHeroInfo(ushort heroID)
		{
            HeroInfo info = null;
			lock(m_asyncObject)
			{
                if (m_heroList.TryGetValue(heroID, out info) == false)
                    return null;
			}

			return info;
		}
		
		// 해당 영웅 정보 추가 : HeroID가 Insert 실패시 HeroInfo 인스턴스가 null로 반환됩니다.
		public HeroInfo Insert(ushort heroID, ref bool insertSucceed)
		{
			// Id 0 is rejected before any lookup.
			if (heroID == 0)
			{
				insertSucceed = false;
				return null;
			}
			
			HeroInfo info;
			lock(m_asyncObject)
			{
				// GetHeroInfo takes the same lock again. C# locks are re-entrant for the owning
				// thread, so this nested call does not block.
				info = GetHeroInfo(heroID);
				// An existing hero is returned with insertSucceed false. Callers must therefore
				// read the flag, not test for null, to tell a new hero from an existing one.
				if(info != null)
				{
					insertSucceed = false;
					return info;
				}

				info = new HeroInfo();
				if (info.SetInfo(heroID, 1, 0, 0, 1) == false)
				{
					insertSucceed = false;
					return null;
				}
                m_heroList.Add(info.m_heroData.m_hero_id, info);
			}
			
			insertSucceed = true;
			return info;
		}
		
		public uint GetAllHeroTopGamePoint()
		{
			uint gamePoint = 0;
			
			lock(m_asyncObject)
			{
				foreach(var heroInfoItem in m_heroList)
				{
					HeroInfo heroInfo = heroInfoItem.Value;
					gamePoint += heroInfo.m_top_game_point;
				}
			}
			
			return gamePoint;
		}
		
		public List<HeroInfo> GetHeroList()
		{
			lock(m_asyncObject)
			{
				// Returns a new list holding the same HeroInfo objects. Callers can iterate it
				// outside the lock, while changes to a hero still reach the stored one.
				List<HeroInfo> list = new List<HeroInfo>(m_heroList.Values);
				return list;
			}
		}
		
		// 패킷을 보낼때 쓰는 함수
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				// The count is sent as 16 bits and read back with ReadUInt16.
				packet.Write((ushort)m_heroList.Count);
                foreach (KeyValuePair<ushort, HeroInfo> item in m_heroList)
                {
                    item.Value.WriteToPacket(packet);
                }
			}
		}
		
		// 패킷을 받을때 쓰는 함수
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				// Existing heroes are discarded first, and Dictionary.Add throws if the packet
				// carries the same hero id twice.
				m_heroList.Clear();
				ushort heroCount = packet.ReadUInt16();
				for(ushort i=0; i<heroCount; ++i)
				{
					HeroInfo info = new HeroInfo();
					info.ReadFromPacket(packet);
                    m_heroList.Add(info.m_heroData.m_hero_id, info);
				}
			}
		}
	}
}
