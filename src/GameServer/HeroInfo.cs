/*
 * Holds one owned hero's state: the HeroData it is bound to, grade, star, costume, six equipment
 * slots and best game records. SetInfo binds the hero to data looked up in ServerData by id.
 * SetEquip fills slots from the item table. Upgrade raises the grade only when every slot is
 * filled, and then empties the slots. StarUpgrade raises the star up to 5. GetResourceName turns
 * the hero id, star and costume into an asset name, and the packet methods carry everything except
 * the equipment.
 */
namespace GameServer
{
	public class HeroInfo : VallaDor.IPacketSerialize
    {
		/// <summary>
		/// Lock object used by Init, InitStage, SetInfo and the packet methods; it is created in
		/// the constructor before Init runs.
		/// </summary>
		protected object				m_asyncObject;
		
		public uint						m_top_game_point;														// 게임 최고 기록
		public uint						m_top_minion_count;														// 게임 최고 기록 미니언 처치수
		public uint						m_rank;																	// 영웅 게임 기록 순위

        public HeroInfo()
        {
			m_asyncObject = new object();

			// The six Equip objects are created here, and Init and InitStage only clear them. This
			// keeps slot indices 0 to 5 valid for SetEquip, GetEquip and IsEquip.
			m_equips = new Equip[6];
			for(int i=0; i<m_equips.Length; ++i)
			{
				m_equips[i] = new Equip();
			}

			// Init must run after the array is filled, because it calls Init on each slot.
			Init();
        }
		
		public HeroData					m_heroData				{ get; protected set; }
		public byte						m_grade			 		{ get; protected set; }
		public byte						m_star			 		{ get; protected set; }
		public Equip[]					m_equips			 	{ get; protected set; }
		public byte						m_costume				{ get; protected set; }		//코스튬 [0:기본룩, 1:코스튬1, 2:코스튬2 ... ]
		
		/// <summary>
		/// Virtual so derived types can reset their own state. A reset hero has no data bound,
		/// grade 0, star 1 and the default costume.
		/// </summary>
		public virtual void Init()
		{
			lock(m_asyncObject)
			{
				m_heroData = null;
				m_grade = 0;
				m_star = 1;
				m_costume = 0;
				for(int i=0; i<m_equips.Length; ++i)
				{
					m_equips[i].Init();
				}

				m_top_game_point = 0;
				m_top_minion_count = 0;
				m_rank = 0;
			}
		}
		
		/// <summary>
		/// Clears only the equipment and keeps grade, star, costume and records.
		/// </summary>
		public virtual void InitStage()
		{
			lock(m_asyncObject)
			{
				for(int i=0; i<m_equips.Length; ++i)
				{
					m_equips[i].Init();
				}
			}
		}

        /// <summary>
        /// Returns false and leaves m_heroData null when id is not in the hero table; grade and
        /// star are then left unchanged.
        /// </summary>
        public bool SetInfo(ushort id, byte level, uint experience, byte grade, byte star)
        {
            lock (m_asyncObject)
            {
                m_heroData = ServerData.Instance.m_herosData.GetData(id);
                if (m_heroData == null)
                {
                    return false;
                }

                m_grade = grade;
                m_star = star;
            }

            return true;
        }

        // 최대 성장 등급에 도달했는지 검사
        public bool IsMaxStar()
        {
            // Star 5 is the cap that StarUpgrade stops at, so a star of 4 can go to 5 and no
            // further.
            if (m_star >= 5)
            {
                return true;
            }
            return false;
        }

        // 동등하게 같은 영웅인지 검사
        public virtual bool IsSame(HeroInfo info)
        {
            // Compares only hero ids; grade, star and equipment are ignored.
            if (m_heroData.m_hero_id != info.m_heroData.m_hero_id)
            {
                return false;
            }

            return true;
        }

        // 영웅 장착 아이템 설정
        public bool SetEquip(byte slot, ushort itemID)
        {
            // Slot must be 0 to 5. An item id missing from the item table also fails and leaves
            // the slot as it was. A successful set resets the slot's upgrade to 0.
            if (slot >= m_equips.Length)
            {
                return false;
            }

            ItemData data = ServerData.Instance.m_itemsData.GetData(itemID);
            if (data == null)
            {
                return false;
            }

            m_equips[slot].m_itemData = data;
            m_equips[slot].m_itemID = itemID;
            m_equips[slot].m_upgrade = 0;

            return true;
        }

        // 영웅 장착 아이템 정보 반환
        public HeroInfo.Equip GetEquip(byte slot)
        {
            if (slot >= m_equips.Length)
            {
                return null;
            }

            return m_equips[slot];
        }

        public bool IsEquip(byte slot)
        {
            if (slot >= m_equips.Length)
            {
                return false;
            }

            // A slot counts as equipped by its item id alone, while Equip.IsEmpty also treats
            // missing item data as empty.
            if (m_equips[slot].m_itemID > 0)
            {
                return true;
            }

            return false;
        }

        // 성장 단계 증가 및 장비 초기화
        public bool Upgrade()
        {
            // Grade 10 is the cap. Example: grade 9 with all six slots filled becomes grade 10
            // with every slot cleared. At grade 10, or with any empty slot, nothing changes and
            // false is returned.
            if (m_grade >= 10)
            {
                return false;
            }

            if (IsPossibleUpgrade() == false)
            {
                return false;
            }

            // The grade-up consumes the equipment, so the slots are cleared before the grade is
            // raised.
            for (int i = 0; i < m_equips.Length; ++i)
            {
                m_equips[i].Init();
            }
            ++m_grade;
            return true;
        }

        public bool StarUpgrade()
        {
            if (IsMaxStar())
            {
                return false;
            }

            ++m_star;
            return true;
        }

        public void SetCostume(byte costume)
        {
            m_costume = costume;
        }

        /// <summary>
        /// plusStar asks for the name at a higher star. applyCostume false forces the star-based
        /// name even when a costume is set.
        /// </summary>
        public string GetResourceName(int plusStar = 0, bool applyCostume = true)
        {
            // Only ids under 10000 with no costume applied use the star-based name; every other
            // case falls through to Hero{id}_{costume}.
            if(m_heroData.m_hero_id < 10000)
            {
                if (m_costume == 0 || !applyCostume)
                {
                    // 리소스 이름 생성
                    if (m_star + plusStar < 2)
                    {
                        return string.Format("{0}_0", m_heroData.m_resource_name);
                    }
                    else if (m_star + plusStar < 5)
                    {
                        return string.Format("{0}_1", m_heroData.m_resource_name);
                    }
                    else
                    {
                        return string.Format("{0}_2", m_heroData.m_resource_name);
                    }
                }
            }

            // Example: hero 12 with costume 2 gives Hero12_2, and hero 10001 with costume 0 also
            // lands here, giving Hero10001_0.
            return string.Format("Hero{0}_{1}",m_heroData.m_hero_id, m_costume);
        }

        public bool IsExistEquipItem(Items items)
        {
            for (int i = 0; i < m_equips.Length; ++i)
            {
                if (m_equips[i].IsEmpty() == false)
                {
                    continue;
                }
            }

            return false;
        }

        // 아이템 업그레이드 가능 여부 체크
        public bool IsPossibleUpgrade()
        {
            // Any empty slot blocks the grade-up, so all six slots must hold an item whose data
            // was found.
            for (int i = 0; i < m_equips.Length; ++i)
            {
                // 비어 있는 장비는 있으면 안되므로 하나라도 비어 있으면 false 리턴
                if (m_equips[i].IsEmpty())
                {
                    return false;
                }
            }

            // 성장 가능함
            return true;
        }

        /// <summary>
        /// Field order must match ReadFromPacket exactly. Equipment slots are not written, and
        /// m_heroData must be bound for the id to be read.
        /// </summary>
        public virtual void WriteToPacket(VallaDor.SendPacket packet)
        {
			lock(m_asyncObject)
			{
				packet.Write(m_heroData.m_hero_id);
				packet.Write(m_grade );
				packet.Write(m_star);
				packet.Write(m_costume);
				packet.Write(m_top_game_point);
				packet.Write(m_top_minion_count);
				packet.Write(m_rank);
			}
        }

        public virtual void ReadFromPacket(VallaDor.ReceivePacket packet)
        {
			lock(m_asyncObject)
			{
				// The id is resolved through the server's hero table. An unknown id leaves
				// m_heroData null, but the remaining fields are still read, so the packet position
				// stays aligned.
				ushort heroID = packet.ReadUInt16();
				m_heroData = ServerData.Instance.m_herosData.GetData(heroID);

				m_grade = packet.ReadByte();
				m_star = packet.ReadByte();
				m_costume = packet.ReadByte();
				m_top_game_point = packet.ReadUInt32();
				m_top_minion_count = packet.ReadUInt32();
				m_rank = packet.ReadUInt32();
			}
        }
		
		// 영웅 장착 아이템
		public class Equip
		{
			/// <summary>
			/// Zero means the slot holds no item.
			/// </summary>
			public ushort				m_itemID;
			public ItemData				m_itemData;
			public byte					m_upgrade;	// 종류가 틀리지만 슬롯 작업을 위해 저장
			
			public Equip()
			{
			}
			
			public void Init()
			{
				m_itemID = 0;
				m_upgrade = 0;
                m_itemData = null;
			}
			
			// 아이템 하나도 장착되 있지 않으면 true 리턴
			public bool IsEmpty()
			{
				// A slot is empty when the id is 0 or its item data was never resolved.
				if(m_itemID == 0 || m_itemData == null)
				{
					return true;
				}
				
				return false;
			}
		}
    }
}
