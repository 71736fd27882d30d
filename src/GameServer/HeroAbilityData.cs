/*
 * Holds one hero type's ability values, tagged for a database table keyed by hero_id through
 * AttrDBTable and AttrDBField, and turns them into packet bytes and an additive hash.
 * WriteToPacket and ReadFromPacket must list the same nineteen fields in the same order with
 * matching widths, because the stream carries no field names.
 */
using System;
using VallaDor;

namespace GameServer
{
	/// <summary>
	/// 유저의 영웅타입 능력치별 경험치 및 레벨 정보를 가지고 있습니다.
	/// 영웅타입별 능력치 정보는 HeroData를 참조하세요.
	/// </summary>
	[AttrDBTable( "hero_ability_data", new string[] { "hero_id" } )]
	public class HeroAbilityData : IPacketSerialize
	{
		/// <summary>
		/// 해당 영웅 타입 아이디.
		/// </summary>
		[AttrDBField]
		public UInt16 m_hero_id;
		// UInt32 fields pair with ReadUInt32 and Single fields with ReadFloat; changing a field's
		// type means changing both its write and its read.
		[AttrDBField]
		public UInt32 m_max_hp;
		[AttrDBField]
		public UInt32 m_max_hp_factor;
		[AttrDBField]
		public Single m_hp_regen;
		[AttrDBField]
		public Single m_hp_regen_factor;
		[AttrDBField]
		public UInt32 m_max_mp;
		[AttrDBField]
		public UInt32 m_max_mp_factor;
		[AttrDBField]
		public Single m_mp_regen;
		[AttrDBField]
		public Single m_mp_regen_factor;
		[AttrDBField]
		public Single m_att_range;
		[AttrDBField]
		public Single m_att_damage;
		[AttrDBField]
		public Single m_att_damage_factor;
		[AttrDBField]
		public Single m_att_speed;
		[AttrDBField]
		public Single m_att_speed_factor;
		[AttrDBField]
		public Single m_phy_def;
		[AttrDBField]
		public Single m_phy_def_factor;
		[AttrDBField]
		public Single m_mag_def;
		[AttrDBField]
		public Single m_mag_def_factor;
		[AttrDBField]
		public Single m_move_speed;

		public override int GetHashCode()
		{
			// Every field, m_hero_id included, is summed; hero id 3 and max HP 500 alone
			// contribute 503, and two fields of one type trading values leave the total unchanged.
			int hashCode = 0;
			hashCode += m_hero_id.GetHashCode();
			hashCode += m_max_hp.GetHashCode();
			hashCode += m_max_hp_factor.GetHashCode();
			hashCode += m_hp_regen.GetHashCode();
			hashCode += m_hp_regen_factor.GetHashCode();
			hashCode += m_max_mp.GetHashCode();
			hashCode += m_max_mp_factor.GetHashCode();
			hashCode += m_mp_regen.GetHashCode();
			hashCode += m_mp_regen_factor.GetHashCode();
			hashCode += m_att_range.GetHashCode();
			hashCode += m_att_damage.GetHashCode();
			hashCode += m_att_damage_factor.GetHashCode();
			hashCode += m_att_speed.GetHashCode();
			hashCode += m_att_speed_factor.GetHashCode();
			hashCode += m_phy_def.GetHashCode();
			hashCode += m_phy_def_factor.GetHashCode();
			hashCode += m_mag_def.GetHashCode();
			hashCode += m_mag_def_factor.GetHashCode();
			hashCode += m_move_speed.GetHashCode();
			return hashCode;
		}

		public void WriteToPacket( SendPacket packet )
		{
			// The id goes first, matching the first read in ReadFromPacket.
			packet.Write( m_hero_id );
			packet.Write( m_max_hp );
			packet.Write( m_max_hp_factor );
			packet.Write( m_hp_regen );
			packet.Write( m_hp_regen_factor );
			packet.Write( m_max_mp );
			packet.Write( m_max_mp_factor );
			packet.Write( m_mp_regen );
			packet.Write( m_mp_regen_factor );
			packet.Write( m_att_range );
			packet.Write( m_att_damage );
			packet.Write( m_att_damage_factor );
			packet.Write( m_att_speed );
			packet.Write( m_att_speed_factor );
			packet.Write( m_phy_def );
			packet.Write( m_phy_def_factor );
			packet.Write( m_mag_def );
			packet.Write( m_mag_def_factor );
			packet.Write( m_move_speed );
		}

		public void ReadFromPacket( ReceivePacket packet )
		{
			// Fields are overwritten in write order; a new field must go at the same position in
			// WriteToPacket and ReadFromPacket, and into GetHashCode if it should count.
			m_hero_id = packet.ReadUInt16();
			m_max_hp = packet.ReadUInt32();
			m_max_hp_factor = packet.ReadUInt32();
			m_hp_regen = packet.ReadFloat();
			m_hp_regen_factor = packet.ReadFloat();
			m_max_mp = packet.ReadUInt32();
			m_max_mp_factor = packet.ReadUInt32();
			m_mp_regen = packet.ReadFloat();
			m_mp_regen_factor = packet.ReadFloat();
			m_att_range = packet.ReadFloat();
			m_att_damage = packet.ReadFloat();
			m_att_damage_factor = packet.ReadFloat();
			m_att_speed = packet.ReadFloat();
			m_att_speed_factor = packet.ReadFloat();
			m_phy_def = packet.ReadFloat();
			m_phy_def_factor = packet.ReadFloat();
			m_mag_def = packet.ReadFloat();
			m_mag_def_factor = packet.ReadFloat();
			m_move_speed = packet.ReadFloat();
		}
	} // class HeroAbilityData
} // namespace GameServer
