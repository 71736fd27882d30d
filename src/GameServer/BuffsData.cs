/*
 * The buff catalogue. Type names every buff the client applies, with its id as value, and the
 * constructor builds one BuffData per type: buffs sharing a group do not stack (the higher or
 * equal priority replaces the other), time is the duration in seconds and dot_effect_time the
 * interval of a damage-over-time tick.
 */
namespace GameServer
{
	using System.Collections.Generic;

	public class BuffsData
	{
		public enum Type : ushort
		{
			Stun				= 1,
			Nocking				= 2,
			SwingUp				= 3,
			Twisted_Track		= 4,
			Bleeding			= 5,
			Blood_Slave			= 6,
			Patrol				= 7,
			Monster_Slash_2		= 8,
			Leona_Passive		= 9,
			AhriSkill2			= 10,
			KatarinaSkill0		= 11,
		}

		public Dictionary<ushort, BuffData> m_buffDataList { get; protected set; }

		public BuffsData()
		{
			m_buffDataList = new Dictionary<ushort, BuffData>();

			// 행동 불가(스턴, 에어본, 유혹)는 같은 그룹이라 중첩되지 않는다.
			Add(Type.Stun,				"스턴",			false, 1, 2, 1.0f, 1.0f, false, "stun");
			Add(Type.Nocking,			"넉백",			false, 2, 1, 0.5f, 1.0f, false, string.Empty);
			Add(Type.SwingUp,			"에어본",		false, 1, 3, 1.0f, 1.0f, false, string.Empty);
			Add(Type.Twisted_Track,		"유혹",			false, 1, 1, 1.0f, 1.0f, false, "temptation");
			Add(Type.Bleeding,			"출혈",			false, 3, 1, 5.0f, 1.0f, false, "bleeding");
			Add(Type.Blood_Slave,		"피의 노예",	true,  4, 1, 3.0f, 1.0f, false, string.Empty);
			Add(Type.Patrol,			"순찰",			true,  5, 1, 2.0f, 1.0f, true,  string.Empty);
			Add(Type.Monster_Slash_2,	"베기 누적",	false, 6, 1, 4.0f, 1.0f, false, string.Empty);
			Add(Type.Leona_Passive,		"태양의 표식",	false, 7, 1, 2.0f, 1.0f, false, string.Empty);
			Add(Type.AhriSkill2,		"매혹",			false, 1, 2, 1.5f, 1.0f, false, "charm");
			Add(Type.KatarinaSkill0,	"단검 표식",	false, 8, 1, 4.0f, 1.0f, false, string.Empty);
		}

		void Add(Type type, string name, bool debuff, ushort group, ushort priority, float time, float dotEffectTime, bool disableOnDamage, string particleName)
		{
			BuffData data = new BuffData((ushort)type);
			data.SetInfo(name, debuff, group, priority, time, dotEffectTime, disableOnDamage, particleName);
			m_buffDataList.Add(data.m_id, data);
		}

		/// <summary>
		/// Returns null for an id with no entry.
		/// </summary>
		public BuffData GetData(ushort id)
		{
			BuffData data = null;
			m_buffDataList.TryGetValue(id, out data);
			return data;
		}
	}
}
