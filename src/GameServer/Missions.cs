/// <summary>
/// Player's missions data by client
/// </summary>
using System;
using System.Collections.Generic;
using VallaDor;

namespace GameServer
{
/// <summary>
/// Mirrors every mission defined in ServerData with a per-player MissionInfo keyed by mission ID;
/// the constructor reads ServerData.Instance, so building this also creates that singleton.
/// </summary>
public class Missions : IPacketSerialize
{
	//==============================
	// Properties
	#region PROPERTIES
	public Dictionary<ushort, MissionInfo> m_missionMap
	{
		get; protected set;
	}

	private object m_asyncObject;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public Missions()
	{
		m_asyncObject = new object();
		m_missionMap =
				new Dictionary<ushort, MissionInfo>(ServerData.Instance.m_missionsData.m_missionDataMap.Count);
		foreach (KeyValuePair<ushort, MissionData> kv in ServerData.Instance.m_missionsData.m_missionDataMap) {
			MissionInfo m = new MissionInfo(kv.Value);
			m_missionMap.Add(kv.Key, m);
		}
	}

	public void Init()
	{
		foreach (KeyValuePair<ushort, MissionInfo> kv in m_missionMap) {
			kv.Value.Init();
		}
	}

	/// <summary>
	/// Returns null for an ID not in the map, which IsCompleteMission and IsEndedMission turn into
	/// false.
	/// </summary>
	public MissionInfo GetMissionInfo(ushort missionID)
	{
		MissionInfo m;
		if (m_missionMap.TryGetValue(missionID, out m) == false) {
			return null;
		}
		return m;
	}

	public bool IsCompleteMission(ushort missionID)
	{
		MissionInfo m = GetMissionInfo(missionID);
		if (m == null)
			return false;
		return (m.IsComplete());
	}

	public bool IsEndedMission(ushort missionID)
	{
		MissionInfo m = GetMissionInfo(missionID);
		if (m == null)
			return false;
		return (m.IsEnded());
	}

	/// <summary>
	/// True when at least one mission with this condition type and exactly this value is not yet
	/// complete; the default value 0 matches only missions whose condition value is 0.
	/// </summary>
	public bool ExistValidCondition(MissionData.Condition condition,
	                                int conditionValue = 0)
	{
		foreach (KeyValuePair<ushort, MissionInfo> kv in m_missionMap) {
			MissionInfo m = kv.Value;
			if (m.m_missionData.m_condition_type != condition) {
				// condition은 다르다
				continue;
			}
			if (m.m_missionData.m_condition_value != conditionValue) {
				// condition 값이 다르다
				continue;
			}
			if (m.IsComplete())
				continue;
			return true;
		}
		return false;
	}

	public List<MissionInfo> GetViewMissionList()
	{
		List<MissionInfo> missionList =
				new List<MissionInfo>();
		foreach (KeyValuePair<ushort, MissionInfo> kv in m_missionMap) {
			MissionInfo m = kv.Value;
			if (m.IsEnded())
				continue;
			// A mission with a predecessor stays hidden until that predecessor has ended; a
			// predecessor ID absent from the map counts as not ended, so such a mission never
			// shows.
			if (m.m_missionData.m_prev_mission_id > 0 &&
					IsEndedMission(m.m_missionData.m_prev_mission_id) == false)
				continue;
			if (m.m_missionData.m_condition_type ==
					MissionData.Condition.WRITE_REVIEW) {
				//모두 완료 처리 하고 보상. 보여줄 필요 없다.
				continue;
			}
			
			missionList.Add(m);
		}
			
		return missionList;
	}

	/// <summary>
	/// Looks for a mission that is complete but not yet ended.
	/// </summary>
	public bool ExistComplete()
	{
		foreach (KeyValuePair<ushort, MissionInfo> kv in m_missionMap) {
			MissionInfo m = kv.Value;
			if (m.IsEnded() == false &&
					m.IsComplete()) {
				return true;
			}
		}
			
		return false;
	}

	public void WriteToPacket(SendPacket packet)
	{
		// The count goes out as the map's int Count, matching the ReadInt32 in ReadFromPacket.
		packet.Write(m_missionMap.Count);
		foreach (KeyValuePair<ushort, MissionInfo> kv in m_missionMap) {
			packet.Write(kv.Value);
		}
	}

	public void ReadFromPacket(ReceivePacket packet)
	{
		// The map is emptied first, so afterwards it holds only missions from the packet; an entry
		// whose m_missionData is still null after reading is dropped, and the key comes from that
		// data's m_mission_id.
		m_missionMap.Clear();
		int n = packet.ReadInt32();
		for (int i = 0; i < n; i++) {
			MissionInfo m = new MissionInfo(null);
			m.ReadFromPacket(packet);
			if (m.m_missionData != null) {
				m_missionMap.Add(m.m_missionData.m_mission_id, m);
			}
		}
	}
	#endregion
}
}
