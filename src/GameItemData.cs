using System;
using System.Text;
using VallaDor;

public class GameItemData : IPacketSerialize
{
	public enum Type : byte
	{
		None = 0,

		/// <summary>
		/// 착용 아이템
		/// </summary>
		Equip = 1,

		/// <summary>
		/// 상시 사용 가능한 착용 아이템.
		/// </summary>
		EquipUse = 2,

		/// <summary>
		/// 사용 아이템(소모 아이템의 의미)
		/// </summary>
		Consume = 3,
	}

	public GameItemData()
	{
	}

	public GameItemData( UInt16 id, Type type )
	{
		m_item_id = id;
		m_type = type;
	}

	/// <summary>
	/// 아이템 아이디.
	/// </summary>
	public UInt16 m_item_id { get; protected internal set; }

	/// <summary>
	/// 아이템 타입
	/// </summary>
	public Type m_type { get; protected set; }

	/// <summary>
	/// 이름
	/// </summary>
	public string m_name;

	/// <summary>
	/// 설명
	/// </summary>
	public string m_description;

	/// <summary>
	/// 유니크한 아이템.
	/// </summary>
	public bool m_unique;

	/// <summary>
	/// 상세 내역 소문자라인. 물리공격력.
	/// </summary>
	public int m_phy_att;

	/// <summary>
	/// 상세 내역 소문자라인. 마법 공격력.
	/// </summary>
	public int m_mag_att;

	/// <summary>
	/// 상세 내역 소문자라인. 마법 공격력 알파 증가.
	/// </summary>
	public int m_mag_att_percent;

	/// <summary>
	/// 마나 회복력.
	/// </summary>
	public int m_mp_regen;

	/// <summary>
	/// 마나 회복력 증가율.
	/// </summary>
	public float m_mp_regen_percent;

	/// <summary>
	/// 물리 방어력.
	/// </summary>
	public int m_phy_def;

	/// <summary>
	/// 마법 방어력.
	/// </summary>
	public int m_mag_def;

	/// <summary>
	/// 공격 속도 증가.
	/// </summary>
	public float m_att_speed_percent;

	/// <summary>
	/// 체력
	/// </summary>
	public int m_hp;

	/// <summary>
	/// 체력 회복력.
	/// </summary>
	public int m_hp_regen;

	/// <summary>
	/// 체력 회복력 증가율.
	/// </summary>
	public float m_hp_regen_percent;

	/// <summary>
	/// 마나
	/// </summary>
	public int m_mp;

	/// <summary>
	/// 생명력 흡수.
	/// </summary>
	public float m_life_steal_percent;

	/// <summary>
	/// 치명타.
	/// </summary>
	public float m_critical_percent;

	/// <summary>
	/// 대기시간 감소.
	/// </summary>
	public float m_cooldown_percent;

	/// <summary>
	/// 이동속도.
	/// </summary>
	public float m_move_speed;

	/// <summary>
	/// 아이템 금액.
	/// </summary>
	public int m_price;

	/// <summary>
	/// 보유 가능 수량.
	/// </summary>
	public int m_maxCount = 1;

	public string GetDetailDescription()
	{
		StringBuilder sb = new StringBuilder();

		if (m_phy_att != 0) {
			sb.AppendFormat( "공격력 {0:+#;-#}\n", m_phy_att );
		}
		if (m_life_steal_percent != 0) {
			sb.AppendFormat( "생명력흡수 {0}%\n", m_life_steal_percent * 100 );
		}
		if (m_critical_percent != 0) {
			sb.AppendFormat( "치명타 {0}%\n", m_critical_percent * 100 );
		}
		if (m_att_speed_percent != 0) {
			sb.AppendFormat( "공격속도 {0}%\n", m_att_speed_percent * 100 );
		}
		if (m_mag_att != 0) {
			sb.AppendFormat( "주문력 {0:+#;-#}\n", m_mag_att );
		}
		if (m_mag_att_percent != 0) {
			sb.AppendFormat( "주문력 {0}% 증가\n", m_mag_att_percent * 100.0f );
		}
		if (m_cooldown_percent != 0) {
			sb.AppendFormat( "대기시간감소 {0}%\n", m_cooldown_percent * 100 );
		}
		if (m_mp != 0) {
			sb.AppendFormat( "마나 {0:+#;-#}\n", m_mp );
		}
		if (m_mp_regen != 0) {
			sb.AppendFormat( "5초당 마나회복 {0:+#;-#}\n", m_mp_regen );
		}
		if (m_mp_regen_percent != 0) {
			sb.AppendFormat( "5초당 마나회복 {0}% 증가\n", m_mp_regen_percent * 100 );
		}
		if (m_hp != 0) {
			sb.AppendFormat( "체력 {0:+#;-#}\n", m_hp );
		}
		if (m_hp_regen != 0) {
			sb.AppendFormat( "5초당 체력회복 {0:+#;-#}\n", m_hp_regen );
		}
		if (m_hp_regen_percent != 0) {
			sb.AppendFormat( "5초당 체력회복 {0}% 증가\n", m_hp_regen_percent * 100 );
		}
		if (m_phy_def != 0) {
			sb.AppendFormat( "방어력 {0:+#;-#}\n", m_phy_def );
		}
		if (m_mag_def != 0) {
			sb.AppendFormat( "마법저항력 {0:+#;-#}\n", m_mag_def );
		}
		if (m_move_speed != 0) {
			sb.AppendFormat( "이동속도 {0}% 증가\n", m_move_speed * 100.0f );
		}
		return sb.ToString();
	}

	public override int GetHashCode()
	{
		int hashCode = 0;
		hashCode += m_phy_att.GetHashCode();
		hashCode += m_mag_att.GetHashCode();
		hashCode += m_mag_att_percent.GetHashCode();
		hashCode += m_mp_regen.GetHashCode();
		hashCode += m_mp_regen_percent.GetHashCode();
		hashCode += m_phy_def.GetHashCode();
		hashCode += m_mag_def.GetHashCode();
		hashCode += m_att_speed_percent.GetHashCode();
		hashCode += m_hp.GetHashCode();
		hashCode += m_hp_regen.GetHashCode();
		hashCode += m_hp_regen_percent.GetHashCode();
		hashCode += m_mp.GetHashCode();
		hashCode += m_life_steal_percent.GetHashCode();
		hashCode += m_critical_percent.GetHashCode();
		hashCode += m_cooldown_percent.GetHashCode();
		hashCode += m_move_speed.GetHashCode();
		hashCode += m_price.GetHashCode();
		hashCode += m_maxCount.GetHashCode();
		return hashCode;
	}

	public void WriteToPacket( SendPacket packet )
	{
		packet.Write( m_item_id );
		packet.Write( ( byte )m_type );
		packet.Write( m_name );
		packet.Write( m_description );
		packet.Write( m_unique );
		packet.Write( m_phy_att );
		packet.Write( m_mag_att );
		packet.Write( m_mag_att_percent );
		packet.Write( m_mp_regen );
		packet.Write( m_mp_regen_percent );
		packet.Write( m_phy_def );
		packet.Write( m_mag_def );
		packet.Write( m_att_speed_percent );
		packet.Write( m_hp );
		packet.Write( m_hp_regen );
		packet.Write( m_hp_regen_percent );
		packet.Write( m_mp );
		packet.Write( m_life_steal_percent );
		packet.Write( m_critical_percent );
		packet.Write( m_cooldown_percent );
		packet.Write( m_move_speed );
		packet.Write( m_price );
		packet.Write( m_maxCount );
	}

	public void ReadFromPacket( ReceivePacket packet )
	{
		m_type = ( Type )packet.ReadByte();
		m_name = packet.ReadString();
		m_description = packet.ReadString();
		m_unique = packet.ReadBoolean();
		m_phy_att = packet.ReadInt32();
		m_mag_att = packet.ReadInt32();
		m_mag_att_percent = packet.ReadInt32();
		m_mp_regen = packet.ReadInt32();
		m_mp_regen_percent = packet.ReadFloat();
		m_phy_def = packet.ReadInt32();
		m_mag_def = packet.ReadInt32();
		m_att_speed_percent = packet.ReadFloat();
		m_hp = packet.ReadInt32();
		m_hp_regen = packet.ReadInt32();
		m_hp_regen_percent = packet.ReadFloat();
		m_mp = packet.ReadInt32();
		m_life_steal_percent = packet.ReadFloat();
		m_critical_percent = packet.ReadFloat();
		m_cooldown_percent = packet.ReadFloat();
		m_move_speed = packet.ReadFloat();
		m_price = packet.ReadInt32();
		m_maxCount = packet.ReadInt32();
	}
}
