/*
 * Holds the mission definition table keyed by mission id, and tracks one user's progress on a
 * mission through MissionInfo. MissionsData is sent and rebuilt whole in packets, with its count
 * written as a 32-bit int. MissionInfo binds to a MissionData, counts actions and keeps the time
 * of the last action. Its SetInfo loads saved progress and, for daily missions, clears it when the
 * saved date is not the server's current date.
 */
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class MissionsData : VallaDor.IPacketSerialize
    {
		object							m_asyncObject;
		public Dictionary<ushort, MissionData> m_missionDataMap { get; protected set; }	// key : 미션 데이터 ID, value : <MissionData>
        private DateTime                m_missionUpdateDate = DateTime.MinValue;
		
		public MissionsData()
		{
			m_asyncObject = new object();
            m_missionDataMap = new Dictionary<ushort, MissionData>();
		}

		// 미션 아이디를 데이터를 가져오기
        public MissionData GetMissionData(ushort id)
		{
            MissionData info;
            lock (m_asyncObject)
            {
                if (m_missionDataMap.TryGetValue(id, out info) == false)
                    return null;
            }
    		
            return info;
		}
		
		public int GetMissionCount()
		{
			return m_missionDataMap.Count;
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
    		lock(m_asyncObject)
			{
            	// The count is written as a 32-bit int, and ReadFromPacket reads it back with
            	// ReadInt32.
            	packet.Write(m_missionDataMap.Count);
				foreach(KeyValuePair<ushort, MissionData> item in m_missionDataMap)
				{
					item.Value.WriteToPacket(packet);
				}
            }
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
    		lock(m_asyncObject)
			{
        		// A repeated mission id in the packet makes Dictionary.Add throw.
        		m_missionDataMap.Clear();
				int missionCount = packet.ReadInt32();
            	for(int i=0; i<missionCount; ++i)
				{
					MissionData item = new MissionData();
					item.ReadFromPacket(packet);
					m_missionDataMap.Add(item.m_mission_id, item);
				}
			}
		}
	}
	
	public class MissionInfo : VallaDor.IPacketSerialize
    {
        private object                  m_asyncObject;
		
		public MissionData				m_missionData		{ get; protected set; }
		public uint						m_actionCount		{ get; protected set; }
		public DateTime					m_lastActionTime	{ get; protected set; }
		/// <summary>
		/// Raised only by Reset, marking progress that has been cleared since loading.
		/// </summary>
		public bool						m_changeProperty	{ get; protected set; }
		public bool						m_ended				{ get; protected set; }
		
		public MissionInfo(MissionData missionData)
		{
			m_asyncObject = new object();
            m_missionData = missionData;
			// Init leaves m_changeProperty false, so a fresh mission is not flagged as changed.
			Init();
		}
		
		public void Init()
		{
			lock(m_asyncObject)
			{
                m_lastActionTime = ServerData.GetTime();
				m_actionCount = 0;
				m_ended = false;
				m_changeProperty = false;
			}
		}

		// 초기화. DB에 업데이트가 필요함을 알리도록 설정
		public void Reset()
		{
			lock(m_asyncObject)
			{
                m_lastActionTime = ServerData.GetTime();
				m_actionCount = 0;
				m_ended = false;
				// This is the only difference from Init: the mission is flagged as changed.
				m_changeProperty = true;
			}
		}
		
		// 값 수정
		public void SetInfo(uint count, DateTime lastActionTime, bool ended)
		{
			lock(m_asyncObject)
			{
				m_actionCount = count;
				m_lastActionTime = lastActionTime;
				m_ended = ended;
			}

            // The daily check runs after the saved values are applied. Example: a daily mission
            // last acted on yesterday is reset to count 0, not ended, and flagged changed; one
            // acted on earlier today keeps its saved count.
            if (m_missionData.m_type == MissionData.Type.Daily)
            {
                if (m_lastActionTime.Date != ServerData.GetTime().Date)
                {
                    Reset();
                }
            }

		}
		
		// 미션 완료 여부 판별
		public bool IsComplete()
		{
			// Example: a condition count of 3 is met at 3 or more actions, and a condition count
			// of 0 is met at once.
			if(m_actionCount >= m_missionData.m_condition_count)
			{
				return true;
			}
			return false;
		}

        public bool IsEnded()
        {
            // Ended is a separately stored flag and is not derived from IsComplete.
            return m_ended;
        }
		
		//--------------------
		//패킷 관련
		// 미션 정보 : <u16 : MissionID> <u32 : Action Count> <DateTime : Last Action Time> <u8 : Ended>
		//--------------------
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				// m_missionData must be bound, since only its id is sent.
				packet.Write(m_missionData.m_mission_id );
				packet.Write(m_actionCount);
				packet.Write(m_lastActionTime);
				packet.Write(m_ended);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				ushort missionID = packet.ReadUInt16();
				// The mission is resolved through the server's mission table, and an unknown id
				// leaves it null.
				m_missionData = ServerData.Instance.m_missionsData.GetMissionData(missionID);
				
				m_actionCount = packet.ReadUInt32();
				m_lastActionTime = packet.ReadDateTime();
				m_ended = packet.ReadBoolean();
			}
		}
    }
}
