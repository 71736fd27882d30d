/*
 * Holds a player's own account state on top of the shared user fields: currency balances,
 * experience and level, VIP and ranking values, and a skill point pool that refills over time.
 * Spend methods refuse rather than go below zero. Experience is clamped to a static level table
 * built on first use. Skill points are brought up to date from ServerTime whenever they are read
 * or spent. Packet methods append the extra fields after the base ones in a fixed order.
 */
using System;
using VallaDor;

namespace GameServer
{
public class PlayerInfo : UserInfo
{
	//==============================
	// Fields
	#region PROPERTIES
	public uint			m_experience			{ get; protected set; }
	public uint			m_cash					{ get; protected set; }
	public long			m_coin					{ get; protected set; }
	public uint			m_food					{ get; protected set; }
	public uint			m_stone					{ get; protected set; }
	public uint			m_totalChargedCash		{ get; protected set; }
	public byte			m_vipLevel				{ get; protected set; }
	public byte			m_skillPoint			{ get; protected set; }
	public DateTime		m_lastSkillPointTime	{ get; protected set; }
	public byte			m_todayTreasureCount	{ get; protected set; }
	public DateTime		m_lastTreasureTime		{ get; protected set; }
	public DateTime		m_lastHighTreasureTime	{ get; protected set; }

	public uint m_topGamePoint; // 최고 점수
	public uint m_rank;	// 등수
	#endregion

	//==============================
	// Static fields
	#region STATIC FIELDS
	static uint[] m_expTable;
	#endregion

	//==============================
	// Methods
	#region METHODS
	public PlayerInfo()
	{
		// UserInfo's constructor already calls this override, so Init runs twice on construction.
		Init();
	}

	//--------------------------------------------//
	// Userinfo
	//--------------------------------------------//
	public override void Init()
	{
		base.Init();
		m_experience = 0;
		m_cash = 0;
		m_coin = 0;
		m_food = 0;
		m_stone = 0;
		m_totalChargedCash = 0;
		m_vipLevel = 0;
		m_skillPoint = 0;
		m_lastSkillPointTime = DateTime.Now;
		m_todayTreasureCount = 0;
		m_lastTreasureTime = DateTime.Now;
		m_lastHighTreasureTime = DateTime.Now;
		m_topGamePoint = 0;
		m_rank = 0;
	}

	public void SetInfo(string nickname, byte level,
			uint experience, uint cash, long coin, uint food, uint stone, 
			uint totalChargedCash, byte vipLevel,
			uint topGamePoint, uint rank)
	{
		m_nickname = nickname;
		m_level = level;
		m_experience = experience;
		m_cash = cash;
		m_coin = coin;
		m_food = food;
		m_stone = stone;
		m_totalChargedCash = totalChargedCash;
		m_vipLevel = vipLevel;
		m_topGamePoint = topGamePoint;
		m_rank = rank;
	}

	/// <summary>
	/// Calling UpdateSkillPoint last credits points accrued since the stored time, so the loaded
	/// values are current as soon as this returns.
	/// </summary>
	public void SetInfoEx(byte skillPoint, DateTime lastSkillPointTime,
			byte todayTreasureCount, DateTime lastTreasureTime,
			DateTime lastHighTreasureTime)
	{
		m_skillPoint = skillPoint;
		m_lastSkillPointTime = lastSkillPointTime;
		m_todayTreasureCount = todayTreasureCount;
		m_lastTreasureTime = lastTreasureTime;
		m_lastHighTreasureTime = lastHighTreasureTime;
		
		UpdateSkillPoint();
	}

	//--------------------------------------------//
	// PlayerCoin
	//--------------------------------------------//
	public void SetCoin(long coin)
	{
		m_coin = coin;
	}

	public void IncreaseCoin(long coin)
	{
		m_coin += coin;
	}

	/// <summary>
	/// Returns false and leaves the balance unchanged when the amount exceeds it; DecreaseCash and
	/// DecreaseFood follow the same rule.
	/// </summary>
	public bool DecreaseCoin(long coin)
	{
		if (coin > m_coin)
			return false;
		m_coin -= coin;
		return true;
	}

	//--------------------------------------------//
	// PlayerCash
	//--------------------------------------------//
	public void IncreaseCash(uint cash)
	{
		m_cash += cash;
	}

	public bool DecreaseCash(uint cash)
	{
		if (cash > m_cash)
			return false;
		m_cash -= cash;
		return true;
	}

	public void SetCash(uint cash)
	{
		m_cash = cash;
	}

	//--------------------------------------------//
	// Food
	//--------------------------------------------//
	public void SetFood(uint food)
	{
		m_food = food;
	}

	public bool DecreaseFood(uint food)
	{
		if (food > m_food)
			return false;
		m_food -= food;
		return true;
	}

	//--------------------------------------------//
	// Exp, level
	//--------------------------------------------//
	public bool IncreaseExp(uint exp)
	{
		// 경험치 증가, 레벨체크
		// 레벨업시 true
		m_experience += exp;
		// Experience is capped at GetMaxExp, 5740, which maps to level 29; true is returned only
		// when the level derived from the new total differs from the old one.
		if (m_experience > GetMaxExp()) {
			m_experience = GetMaxExp(); // 경험치 제한
		}
		
		byte preLevel = m_level;
		m_level = GetLevelFromExp(m_experience);
		if (m_level != preLevel) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the cumulative table once. Entries 0 and 1 are 0, and each entry i from 2 onward adds
	/// 70 + (i - 2) * 10 to the previous one, giving 70, 150, 240, 340 and so on, up to 5740 at
	/// index 29.
	/// </summary>
	private static void CreateExpTable()
	{
		if (m_expTable == null) {
			m_expTable = new uint[30];
			for (uint i = 2; i < m_expTable.Length; i++) {
				m_expTable[i] = 70u + m_expTable[i - 1u] + (i - 2u) * 10u;
			}
		}
	}

	/// <summary>
	/// Indexes the table directly, so level must be below 30.
	/// </summary>
	public static uint GetExpFromLevel(byte level)
	{
		CreateExpTable();
		return m_expTable[level];
	}

	/// <summary>
	/// Returns the index just before the first entry that exceeds exp: 0 gives level 1 (the first
	/// larger entry is 70 at index 2), 100 gives 2, and anything at or above 5740 gives 29.
	/// </summary>
	public static byte GetLevelFromExp(uint exp)
	{
		CreateExpTable();
		for (uint i = 0; i < m_expTable.Length; i++) {
			if (exp < m_expTable[i]) {
				return (byte)(i - 1);
			}
		}
		return (byte)(m_expTable.Length - 1);
	}

	public static uint GetMaxExp()
	{
		CreateExpTable();
		return m_expTable[m_expTable.Length - 1];
	}

	//--------------------------------------------//
	// SkillPoint
	//--------------------------------------------//
	public void UpdateSkillPoint()
	{
		// Grants one point per full two minutes since m_lastSkillPointTime, up to 10, and carries
		// the leftover into the new timestamp. E.g. 3 points with the last time 5 minutes ago
		// becomes 5 points with the last time 1 minute ago. At 10 the timestamp is set to now, so
		// time spent full earns nothing later.
		DateTime now = ServerTime.GetTime();
		TimeSpan diffTime = now - m_lastSkillPointTime;
		
		while (diffTime.TotalMinutes >= 2) {
			if (m_skillPoint >= 10) {
				m_lastSkillPointTime = now;
				break;
			}
			
			diffTime = diffTime.Subtract(TimeSpan.FromMinutes(2));
			m_skillPoint++;
			m_lastSkillPointTime = now - diffTime;
		}
	}

	public bool DecreaseSkillPoint()
	{
		UpdateSkillPoint();
		
		if (m_skillPoint == 0)
			return false;
		
		// Spending from a full pool restarts the two-minute timer at this moment.
		if (m_skillPoint >= 10)
			m_lastSkillPointTime = ServerTime.GetTime();
		m_skillPoint--;
		
		return true;
	}

	public byte GetRemainSkillPoint()
	{
		UpdateSkillPoint();
		return m_skillPoint;
	}

	/// <summary>
	/// Uses the stored timestamp without calling UpdateSkillPoint, so the result reflects the last
	/// refresh; returns zero when the pool is full.
	/// </summary>
	public TimeSpan GetRemainSkillPointTime()
	{
		if (m_skillPoint >= 10) {
			return TimeSpan.Zero;
		}
	
		return ( m_lastSkillPointTime 
				+ TimeSpan.FromMinutes(2)
				- ServerTime.GetTime() );
	}

	/// <summary>
	/// Sets both values as given with no regeneration pass, unlike SetInfoEx.
	/// </summary>
	public void SetSkillInfo(byte skillPoint, DateTime lastSkillPointTime)
	{
		m_skillPoint = skillPoint;
		m_lastSkillPointTime = lastSkillPointTime;
	}

	//--------------------------------------------//
	// Network - Userinfo
	//--------------------------------------------//
	public override void WriteToPacket(SendPacket packet)
	{
		// Field order here must match ReadFromPacket exactly, after the UserInfo fields.
		base.WriteToPacket(packet);
		packet.Write(m_experience);
		packet.Write(m_cash);
		packet.Write(m_coin);
		packet.Write(m_food);
		packet.Write(m_stone);
		packet.Write(m_totalChargedCash);
		packet.Write(m_vipLevel);
		packet.Write(m_topGamePoint);
		packet.Write(m_rank);
		packet.Write(m_skillPoint);
		packet.Write(m_lastSkillPointTime);
		packet.Write(m_todayTreasureCount);
		packet.Write(m_lastTreasureTime);
		packet.Write(m_lastHighTreasureTime);
	}

	public override void ReadFromPacket(ReceivePacket packet)
	{
		base.ReadFromPacket(packet);
		m_experience = packet.ReadUInt32();
		m_cash = packet.ReadUInt32();
		m_coin = packet.ReadInt64();
		m_food = packet.ReadUInt32();
		m_stone = packet.ReadUInt32();
		m_totalChargedCash = packet.ReadUInt32();
		m_vipLevel = packet.ReadByte();
		m_topGamePoint = packet.ReadUInt32();
		m_rank = packet.ReadUInt32();
		m_skillPoint = packet.ReadByte();
		m_lastSkillPointTime = packet.ReadDateTime();
		m_todayTreasureCount = packet.ReadByte();
		m_lastTreasureTime = packet.ReadDateTime();
		m_lastHighTreasureTime = packet.ReadDateTime();
	}
	
	#endregion
}
}
