/*
 * Describes one mission as stored in the mission_data table. Its fields are a once-or-daily type,
 * a condition type, value and count, a preceding mission id, an enable flag, account experience,
 * cash, coin, three item ids and a hero id. The constructor gives every field a zero or empty
 * default. IsPossible reports the enable flag, and the packet methods carry all fields in one
 * fixed order that both sides must share.
 */
namespace GameServer
{
    [VallaDor.AttrDBTable("mission_data", "mission_id")]
    public class MissionData : VallaDor.IPacketSerialize
    {
        private object m_asyncObject;

        /// <summary>
        /// Once is 0 and Daily is 1; MissionInfo resets Daily progress when the day changes.
        /// </summary>
        public enum Type : byte
        {
            Once = 0,
            Daily,
        }
        /// <summary>
        /// These numbers are sent as 16 bits, so the existing values must keep their numbers.
        /// </summary>
        public enum Condition : ushort
        {
			WRITE_REVIEW = 1,
			PLAY_GAME = 2,
			GAME_WAVE_5 = 3,
			GAME_WAVE_10 = 4,
			GAME_WAVE_20 = 5,
			KITING_100 = 6,
			KITING_200 = 7,
			KITING_300 = 8,
			RESULT_CHAT = 9,
			KILL_ACTOR = 10,
        }
        public MissionData()
        {
            m_mission_id = 0;
            m_type = Type.Once;
            m_name = string.Empty;
            m_description = string.Empty;
            // default(Condition) is 0, which matches no declared member.
            m_condition_type = default(Condition);
            m_condition_value = 0;
            m_condition_count = 0;
            m_prev_mission_id = 0;
            m_account_exp = 0;
            m_cash = 0;
            m_coin = 0;
            m_item_id = 0;
            m_item2_id = 0;
            m_item3_id = 0;
            m_hero_id = 0;
			
			m_asyncObject = new object();
            // Missions start disabled, so IsPossible stays false until a nonzero flag is loaded.
            m_enable = 0;
        }

        [VallaDor.AttrDBField]
        public ushort m_mission_id { get; protected set; }
        [VallaDor.AttrDBField]
        public Type m_type { get; protected set; }
        [VallaDor.AttrDBField]
        public string m_name { get; protected set; }
        [VallaDor.AttrDBField]
        public string m_description { get; protected set; }
        [VallaDor.AttrDBField]
        public byte m_enable { get; protected set; }
        [VallaDor.AttrDBField]
        public ushort m_prev_mission_id { get; protected set; }
        [VallaDor.AttrDBField]
        public Condition m_condition_type { get; protected set; }
        [VallaDor.AttrDBField]
        public int m_condition_value { get; protected set; }
        [VallaDor.AttrDBField]
        public uint m_condition_count { get; protected set; }
        [VallaDor.AttrDBField]
        public uint m_account_exp { get; protected set; }
        [VallaDor.AttrDBField]
        public uint m_cash { get; protected set; }
        [VallaDor.AttrDBField]
        public uint m_coin { get; protected set; }
        [VallaDor.AttrDBField]
        public ushort m_item_id { get; protected set; }
        [VallaDor.AttrDBField]
        public ushort m_item2_id { get; protected set; }
        [VallaDor.AttrDBField]
        public ushort m_item3_id { get; protected set; }
        [VallaDor.AttrDBField]
        public ushort m_hero_id { get; protected set; }
                
        public bool IsPossible()
        {
            // Any nonzero byte counts as enabled.
            if (m_enable == 0)
            {
                return false;
            }
			return true;
        }
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				// Wire order: u16 id, byte type, name, description, byte enable, u16 previous id,
				// u16 condition type, int32 value, u32 count, u32 account exp, u32 cash, u32 coin,
				// then four u16 ids. ReadFromPacket reads in the same order.
				packet.Write(m_mission_id);
				packet.Write((byte)m_type);
				packet.Write(m_name);
				packet.Write(m_description);
				packet.Write(m_enable);
				packet.Write(m_prev_mission_id);
				packet.Write((ushort)m_condition_type);
				packet.Write(m_condition_value);
				packet.Write(m_condition_count);
				packet.Write(m_account_exp);
				packet.Write(m_cash);
				packet.Write(m_coin);
				packet.Write(m_item_id);
				packet.Write(m_item2_id);
				packet.Write(m_item3_id);
				packet.Write(m_hero_id);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				m_mission_id = packet.ReadUInt16();
				m_type = (Type)packet.ReadByte();
				m_name = packet.ReadString();
				m_description = packet.ReadString();
				m_enable = packet.ReadByte();
				m_prev_mission_id = packet.ReadUInt16();
				// Cast back without checking that the number is a declared member.
				m_condition_type = (Condition)packet.ReadUInt16();
				m_condition_value = packet.ReadInt32();
				m_condition_count = packet.ReadUInt32();
				m_account_exp = packet.ReadUInt32();
				m_cash = packet.ReadUInt32();
				m_coin = packet.ReadUInt32();
                m_item_id = packet.ReadUInt16();
                m_item2_id = packet.ReadUInt16();
                m_item3_id = packet.ReadUInt16();
                m_hero_id = packet.ReadUInt16();
			}
		}
    }
}
