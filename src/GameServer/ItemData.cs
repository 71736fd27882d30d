/*
 * Describes one kind of item as stored in the item_data table: its type, grade, required level,
 * stat bonuses, prices, name and description. The VallaDor attributes mark the table, its item_id
 * key and the properties that map to columns. The same fields travel over the network through
 * WriteToPacket and ReadFromPacket, which must list them in the same order and with the same
 * widths. ItemsData builds instances through the parameterless constructor followed by SetInfo.
 */
namespace GameServer
{
    // 데이터 베이스에서 읽어오는 아이템 데이터
    [VallaDor.AttrDBTable("item_data", "item_id")]
    public class ItemData : VallaDor.IPacketSerialize
    {
        /// <summary>
        /// Lock used by the packet methods and SetInfo.
        /// </summary>
        private object m_asyncObject;

        /// <summary>
        /// These byte values are stored in the database and sent as one byte in packets, so the
        /// existing numbers must not change.
        /// </summary>
        public enum Type : byte // DB 와 값 체크
        {
            None = 0,                                                       // 비어있는 타입
            Equip = 1,                                                      // 장비
            Scroll = 2,                                                     // 강화석
            SoulStone = 3,                                                  // 영혼석
			Consume = 4,													// 소비
			Costume = 5,													// 코스튬
        }

        /// <summary>
        /// The setter is protected internal, so other classes in the same assembly can assign the
        /// id.
        /// </summary>
        [VallaDor.AttrDBField]
        public ushort m_item_id { get; protected internal set; }                            // 아이템 아이디
        [VallaDor.AttrDBField]
        public Type m_type { get; protected set; }                          // 아이템 타입
        [VallaDor.AttrDBField]
        public byte m_grade { get; protected set; }                         // 아이템 등급
        [VallaDor.AttrDBField]
        public byte m_req_level { get; protected set; }                     // 장착 필요 레벨
        [VallaDor.AttrDBField]
        public int m_str { get; protected set; }                            // 힘 버프
        [VallaDor.AttrDBField]
        public int m_int { get; protected set; }                            // 지능 버프
        [VallaDor.AttrDBField]
        public int m_dex { get; protected set; }                            // 민첩 버프
        [VallaDor.AttrDBField]
        public int m_hp { get; protected set; }                             // 체력 버프
        [VallaDor.AttrDBField]
        public int m_phy_att { get; protected set; }                        // 물리 공격력 버프
        [VallaDor.AttrDBField]
        public int m_mag_att { get; protected set; }                        // 마법 공격력 버프
        [VallaDor.AttrDBField]
        public int m_phy_def { get; protected set; }                        // 물리 방어력 버프
        [VallaDor.AttrDBField]
        public int m_mag_def { get; protected set; }                        // 마법 방어력 버프
        [VallaDor.AttrDBField]
        public int m_phy_cri { get; protected set; }                        // 물리 치명타 버프
        [VallaDor.AttrDBField]
        public int m_hp_regen { get; protected set; }                       // 체력 재생 버프
        [VallaDor.AttrDBField]
        public int m_mp_regen { get; protected set; }                       // 마나 재생 버프
        [VallaDor.AttrDBField]
        public int m_avoid { get; protected set; }                          // 회피율 버프
        [VallaDor.AttrDBField]
        public int m_phy_pen { get; protected set; }                        // 물리 방어력 관통 버프
        [VallaDor.AttrDBField]
        public int m_mag_pen { get; protected set; }                        // 마법 방어력 관통 버프
        [VallaDor.AttrDBField]
        public int m_hp_vamp { get; protected set; }                        // 체력 흡혈 버프
        [VallaDor.AttrDBField]
        public int m_mp_vamp { get; protected set; }                        // 마나 흡혈 버프
        [VallaDor.AttrDBField]
        public int m_buy_price { get; protected set; }                      // 구입 가격
        [VallaDor.AttrDBField]
        public int m_sell_price { get; protected set; }                     // 판매 가격
        [VallaDor.AttrDBField]
        public float m_skill_att { get; protected set; }                    // 스킬 공격 버프

        [VallaDor.AttrDBField]
        public string m_name { get; protected set; }
        [VallaDor.AttrDBField]
        public string m_description { get; protected set; }

		// 아이템 정보 패킷으로 쓰기
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock (m_asyncObject)
			{
				// Wire format, in order: u16 id, byte type, byte grade, byte required level,
				// eighteen int32 values, a float, then the name and description strings.
				// ReadFromPacket mirrors this list.
				packet.Write(m_item_id);
				// The enum is cast to its byte base so it takes one byte on the wire.
				packet.Write((byte)m_type);
				packet.Write(m_grade);
				packet.Write(m_req_level);
				packet.Write(m_str);
				packet.Write(m_int);
				packet.Write(m_dex);
				packet.Write(m_hp);
				packet.Write(m_phy_att);
				packet.Write(m_mag_att);
				packet.Write(m_phy_def);
				packet.Write(m_mag_def);
				packet.Write(m_phy_cri);
				packet.Write(m_hp_regen);
				packet.Write(m_mp_regen);
				packet.Write(m_avoid);
				packet.Write(m_phy_pen);
				packet.Write(m_mag_pen);
				packet.Write(m_hp_vamp);
				packet.Write(m_mp_vamp);
				packet.Write(m_buy_price);
				packet.Write(m_sell_price);
				packet.Write(m_skill_att);
				packet.Write(m_name);
				packet.Write(m_description);
			}
		}

		// 패킷으로 아이템 정보 읽기
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock (m_asyncObject)
			{
				m_item_id = packet.ReadUInt16();
				// The byte is cast back without a range check, so a number outside the declared
				// members still becomes a Type value.
				m_type = (Type)packet.ReadByte();
				m_grade = packet.ReadByte();
				m_req_level = packet.ReadByte();
				m_str = packet.ReadInt32();
				m_int = packet.ReadInt32();
				m_dex = packet.ReadInt32();
				m_hp = packet.ReadInt32();
				m_phy_att = packet.ReadInt32();
				m_mag_att = packet.ReadInt32();
				m_phy_def = packet.ReadInt32();
				m_mag_def = packet.ReadInt32();
				m_phy_cri = packet.ReadInt32();
				m_hp_regen = packet.ReadInt32();
				m_mp_regen = packet.ReadInt32();
				m_avoid = packet.ReadInt32();
				m_phy_pen = packet.ReadInt32();
				m_mag_pen = packet.ReadInt32();
				m_hp_vamp = packet.ReadInt32();
				m_mp_vamp = packet.ReadInt32();
				m_buy_price = packet.ReadInt32();
				m_sell_price = packet.ReadInt32();
				m_skill_att = packet.ReadFloat();
				m_name = packet.ReadString();
				m_description = packet.ReadString();
			}
		}

		// 생성자
		public ItemData()
		{
			// Defaults are id 0, type None and empty strings; numeric stats stay 0.
			m_asyncObject = new object();
            m_item_id = 0;
			m_type = Type.None;
			m_name = string.Empty;
			m_description = string.Empty;
		}

		/// <summary>
		/// Sets only the fields the built-in item table uses; the other stats keep their current
		/// values, which are 0 on a new instance.
		/// </summary>
		public void SetInfo(ushort itemID, Type type, byte grade, int phyAtt, int magAtt, int phyDef, int hp, int buyPrice, int sellPrice, string name, string description)
		{
			lock (m_asyncObject)
			{
				m_item_id = itemID;
				m_type = type;
				m_grade = grade;
				m_phy_att = phyAtt;
				m_mag_att = magAtt;
				m_phy_def = phyDef;
				m_hp = hp;
				m_buy_price = buyPrice;
				m_sell_price = sellPrice;
				m_name = name;
				m_description = description;
			}
		}

		/// <summary>
		/// Sets only the type and name; the id stays 0 and the description is not assigned.
		/// </summary>
		public ItemData(Type type, string name)
		{
			m_asyncObject = new object();
			m_type = type;
			m_name = name;
		}        
    }
}
