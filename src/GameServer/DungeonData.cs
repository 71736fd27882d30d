/*
 * Describes dungeons and their rewards. DungeonData holds one dungeon's cost, rewards, five drop
 * slots, three stage names and a monster list per stage, and DungeonsData keeps all dungeons keyed
 * by id. Both sides write and read the fields in the same order, and each stage's monster list
 * starts with a one-byte count. GenerateDropItem turns the drop table into item ids through
 * separate random rolls. ReadFromPacket reuses the drop slots and name array created in the
 * constructor, so their sizes must match the sender's.
 */
namespace GameServer
{
	using System.Collections.Generic;

	public class DungeonData : VallaDor.IPacketSerialize
	{
		public enum Type : byte
		{
			Normal		= 0,
			Once		= 1,
		}

		public class MonsterInfo
		{
			public byte			m_position;
			public HeroInfo		m_heroInfo;

			public MonsterInfo()
			{
				this.m_heroInfo = new HeroInfo();
			}
		}

		/// <summary>
		/// One drop slot: the item id, how many rolls are made for it, and the chance each roll is
		/// compared against.
		/// </summary>
		public class DropItemInfo : VallaDor.IPacketSerialize
		{
			public ushort		m_itemID;
			public byte			m_itemCount;
			public float		m_itemPercent;

            public DropItemInfo()
            {
				m_itemID		= 0;
				m_itemCount		= 0;
				m_itemPercent	= 0.0f;
            }

			public void WriteToPacket(VallaDor.SendPacket packet)
			{
				packet.Write(this.m_itemID);
				packet.Write(this.m_itemCount);
				packet.Write(this.m_itemPercent);
			}

			public void ReadFromPacket(VallaDor.ReceivePacket packet)
			{
				this.m_itemID			= packet.ReadUInt16();
				this.m_itemCount		= packet.ReadByte();
				this.m_itemPercent		= packet.ReadFloat();
			}
		}

		/// <summary>
		/// The outer index is the stage and the inner list holds the monsters placed in it; only
		/// ReadFromPacket fills it.
		/// </summary>
		private List<List<MonsterInfo>>		m_monsterList;
		public DungeonData(ushort id)
		{
			this.m_id						= id;
			// Exactly five drop slots are created, and serialization always sends five with no
			// count in front.
			this.m_itemList					= new List<DropItemInfo>(5);

			for (int i = 0; i < 5; ++i)
			{
				DropItemInfo itemInfo		= new DropItemInfo();
				this.m_itemList.Add(itemInfo);
			}

			// Three stage names are always created and sent, whatever m_stage_count is.
			this.m_stage_name				= new string[3];
			for (int i = 0; i < this.m_stage_name.Length; ++i)
			{
				this.m_stage_name[i]		= string.Empty;
			}

            m_monsterList = new List<List<MonsterInfo>>();

		}

		/// <summary>
		/// Sets everything but the drop slots and stage names, which stay reachable through their
		/// lists, and gives each stage an empty monster list.
		/// </summary>
		public void SetInfo(Type type, uint reqFood, uint exp, uint heroExp, uint coin, byte stageCount, string name, string description)
		{
			m_type					= type;
			m_req_food				= reqFood;
			m_exp					= exp;
			m_hero_exp				= heroExp;
			m_coin					= coin;
			m_stage_count			= stageCount;
			m_name					= name;
			m_description			= description;

			this.m_monsterList.Clear();
			for (int i = 0; i < stageCount; ++i)
			{
				this.m_monsterList.Add(new List<MonsterInfo>());
			}
		}

		public ushort					m_id					{ get; protected set; }
		public Type						m_type					{ get; protected set; }
		public uint						m_req_food				{ get; protected set; }
		public uint						m_exp					{ get; protected set; }
		public uint						m_hero_exp				{ get; protected set; }
		public uint						m_coin					{ get; protected set; }
		public List<DropItemInfo>		m_itemList				{ get; protected set; }
		public string					m_name					{ get; protected set; }
		public string					m_description			{ get; protected set; }
		public byte						m_stage_count			{ get; protected set; }
		public string[]					m_stage_name			{ get; protected set; }
		/// <summary>
		/// Throws when stage is not below the number of stage lists read.
		/// </summary>
		public List<MonsterInfo>		GetMonsterList(byte stage) { return this.m_monsterList[stage]; }

		/// <summary>
		/// Adds to the caller's list without clearing it. Each slot rolls m_itemCount times and
		/// adds its id on every roll whose random value is below m_itemPercent, so the same id can
		/// appear several times; for example, a count of 3 with a percent of 0.2 adds the id zero
		/// to three times.
		/// </summary>
		public void GenerateDropItem(List<ushort> outItemList)
		{
			for (int i = 0; i < this.m_itemList.Count; ++i)
			{
				for (byte j = 0; j < this.m_itemList[i].m_itemCount; ++j)
				{
					if (VallaDor.Randomize.RandomDouble() < this.m_itemList[i].m_itemPercent)
					{
						outItemList.Add(this.m_itemList[i].m_itemID);
					}
				}
			}

			// Then ids 1 to 4 are each added once when their roll falls below 0.5.
			for (int i = 1; i <= 4; ++i)
			{
				if (VallaDor.Randomize.RandomDouble() < 0.5)
				{
					outItemList.Add((ushort)i);
				}
			}

		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			packet.Write(this.m_id);
			packet.Write((byte)this.m_type);
			packet.Write(this.m_req_food);
			packet.Write(this.m_exp);
			packet.Write(this.m_hero_exp);
			packet.Write(this.m_coin);
			packet.Write(this.m_stage_count);
			packet.Write(this.m_name);
			packet.Write(this.m_description);

			for (int i = 0; i < this.m_itemList.Count; ++i)
			{
				packet.Write(this.m_itemList[i]);
			}

			for (int i = 0; i < m_stage_name.Length; ++i)
			{
				packet.Write(m_stage_name[i]);
			}

			// Needs at least m_stage_count monster lists; each stage's count is sent as one byte,
			// so a stage can hold at most 255 monsters.
			for (int i = 0; i < this.m_stage_count; ++i)
			{
				List<MonsterInfo> monsterList	= this.m_monsterList[i];

				packet.Write((byte)monsterList.Count);
				for (int j = 0; j < monsterList.Count; ++j)
				{
					packet.Write(monsterList[j].m_position);
					packet.Write(monsterList[j].m_heroInfo);
				}
			}
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			// Clears the previous stages so that a repeated read does not add to the old ones.
			this.m_monsterList.Clear();
			m_id					= packet.ReadUInt16();
			m_type					= (DungeonData.Type)packet.ReadByte();
			m_req_food				= packet.ReadUInt32();
			m_exp					= packet.ReadUInt32();
			m_hero_exp				= packet.ReadUInt32();
			m_coin					= packet.ReadUInt32();
			m_stage_count			= packet.ReadByte();
			m_name					= packet.ReadString();
			m_description			= packet.ReadString();

			// Fills the existing drop slots in place, so exactly five are read.
			for (int i = 0; i < m_itemList.Count; ++i)
			{
				packet.Read(m_itemList[i]);
			}

			for (int i = 0; i < m_stage_name.Length; ++i)
			{
				m_stage_name[i]		= packet.ReadString();
			}

			for (int i = 0; i < this.m_stage_count; ++i)
			{
				// Each stage list is built fresh from its count byte.
				List<MonsterInfo> monsterList	= new List<MonsterInfo>();

				byte monsterCount		= packet.ReadByte();
				for (byte j = 0; j < monsterCount; ++j)
				{
					MonsterInfo monsterInfo	= new MonsterInfo();
					monsterList.Add(monsterInfo);

					monsterInfo.m_position		= packet.ReadByte();
					packet.Read(monsterInfo.m_heroInfo);
				}

				this.m_monsterList.Add(monsterList);
			}
		}
	}

    public class DungeonsData : VallaDor.IPacketSerialize
    {
		public Dictionary<ushort, DungeonData> m_dungeonDataList { get; protected set; }

        public DungeonsData()
        {
			m_dungeonDataList		= new Dictionary<ushort, DungeonData>();
        }

		#region 데이터 생성
		public void Create()
		{
			string[] names = { "최후의 결전", "시련의 평원", "고블린 언덕", "잊혀진 광산", "정령의 숲", "불타는 마을", "폐허의 길", "마계의 문", "문지기의 성", "마계 입구", "전투의 흔적", "생존자의 야영지", "트롤 숲", "트롤 마을 어귀", "트롤 마을" };
			for (ushort i = 0; i < names.Length; ++i)
			{
				DungeonData data = new DungeonData((ushort)(1000 + i));
				// 1000 은 프롤로그라서 한 번만 들어갈 수 있다.
				data.SetInfo(i == 0 ? DungeonData.Type.Once : DungeonData.Type.Normal, 5, 10u + 5u * i, 20u + 10u * i, 100u + 50u * i, 3, names[i], string.Format("{0} 지역의 몬스터를 물리치세요.", names[i]));

				// 장비 5, 6 과 영웅 영혼석이 떨어진다. 장비 1~4 는 GenerateDropItem 이 따로 굴린다.
				data.m_itemList[0].m_itemID = 5;
				data.m_itemList[0].m_itemCount = 1;
				data.m_itemList[0].m_itemPercent = 0.3f;
				data.m_itemList[1].m_itemID = 6;
				data.m_itemList[1].m_itemCount = 1;
				data.m_itemList[1].m_itemPercent = 0.3f;
				data.m_itemList[2].m_itemID = (ushort)(3001 + i % 6);
				data.m_itemList[2].m_itemCount = 2;
				data.m_itemList[2].m_itemPercent = 0.5f;

				for (int stage = 0; stage < data.m_stage_name.Length; ++stage)
				{
					data.m_stage_name[stage] = string.Format("{0} {1}", names[i], stage + 1);
				}

				m_dungeonDataList.Add(data.m_id, data);
			}
		}
		#endregion

		public DungeonData GetData(ushort id)
		{
			DungeonData data		= null;
			if (this.m_dungeonDataList.TryGetValue(id, out data) == false)
			{
				return null;
			}

			return data;
		}

		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			// Writes the count as a ushort, then each dungeon; no key is written separately
			// because each dungeon writes its own id.
			packet.Write((ushort)this.m_dungeonDataList.Count);

			foreach (var cell in this.m_dungeonDataList)
			{
				cell.Value.WriteToPacket(packet);
			}
		}

		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			this.m_dungeonDataList.Clear();

			int count			= packet.ReadUInt16();
			for (int i = 0; i < count; ++i)
			{
				// The id 0 is replaced by the id read from the packet.
				DungeonData data	= new DungeonData(0);
				data.ReadFromPacket(packet);

				// Dictionary.Add throws if the packet carries the same id twice.
				this.m_dungeonDataList.Add(data.m_id, data);
			}
		}
	}
}
