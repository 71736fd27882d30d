/*
 * Holds the item definition table keyed by item id. Create fills it with a fixed set: six
 * equipment items with ids 1 to 6 and six soul stones with ids 3001 to 3006, each built through
 * ItemData.SetInfo. Lookups return null for unknown ids, GetRandom picks an entry, and the packet
 * methods send or rebuild the whole table as a 16-bit count followed by each ItemData.
 */
using System.Collections.Generic;

namespace GameServer
{
	public class ItemsData : VallaDor.IPacketSerialize
	{
		object						m_asyncObject;
		public Dictionary<ushort, ItemData> m_itemDataMap { get; protected set; } //Key : Item ID, Value : <ItemData>

		public ItemsData()
		{
            m_asyncObject = new object();
			m_itemDataMap = new Dictionary<ushort, ItemData>();
		}

		#region 데이터 생성
		/// <summary>
		/// Dictionary.Add throws on a repeated id, so Create can run only once on a given table.
		/// </summary>
		public void Create()
		{
			// 장비 : 영웅의 장착 슬롯 0~5 에 아이템 1~6 이 하나씩 들어간다.
			Add(1, ItemData.Type.Equip, 1, 10, 0, 0, 0, 500, 100, "낡은 검", "물리 공격력이 오른다.");
			Add(2, ItemData.Type.Equip, 1, 0, 0, 5, 0, 500, 100, "나무 방패", "물리 방어력이 오른다.");
			Add(3, ItemData.Type.Equip, 1, 0, 0, 0, 50, 500, 100, "가죽 투구", "체력이 오른다.");
			Add(4, ItemData.Type.Equip, 1, 0, 0, 8, 0, 500, 100, "가죽 갑옷", "물리 방어력이 오른다.");
			Add(5, ItemData.Type.Equip, 1, 0, 10, 0, 0, 800, 200, "마법 장갑", "마법 공격력이 오른다.");
			Add(6, ItemData.Type.Equip, 1, 0, 0, 0, 30, 800, 200, "가죽 장화", "체력이 오른다.");

			// 영혼석 : 3000 + 영웅 ID, 별 성장에 쓰인다.
			string[] heroNames = { "알리스타", "베인", "제드", "아리", "그레이브즈", "카타리나" };
			// Soul stone ids are 3001 plus the index, so the first name gets 3001 and the sixth
			// gets 3006.
			for (int i = 0; i < heroNames.Length; ++i)
			{
				Add((ushort)(3001 + i), ItemData.Type.SoulStone, 1, 0, 0, 0, 0, 0, 10, string.Format("{0}의 영혼석", heroNames[i]), "영웅의 별 성장에 쓰인다.");
			}
		}

		void Add(ushort itemID, ItemData.Type type, byte grade, int phyAtt, int magAtt, int phyDef, int hp, int buyPrice, int sellPrice, string name, string description)
		{
			ItemData data = new ItemData();
			data.SetInfo(itemID, type, grade, phyAtt, magAtt, phyDef, hp, buyPrice, sellPrice, name, description);
			m_itemDataMap.Add(itemID, data);
		}
		#endregion

		// 아이템 아이디로 아이템 데이터 얻기
		public ItemData GetData(ushort id)
		{
            ItemData data;
            lock (m_asyncObject)
            {
                            
                 if (m_itemDataMap.TryGetValue(id, out data) == false)
                 {
                     return null;
                 }
            }
			 
			return data;
		}


		// 랜덤으로 하나의 아이템 가져오기
		public ItemData GetRandom()
		{
            // Copies the values into a list and indexes it with VallaDor.Randomize.RandomRange(0,
            // count).
            List<ItemData> list = new List<ItemData>(m_itemDataMap.Values);
			return list[VallaDor.Randomize.RandomRange(0, list.Count)];
		}
		
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
        	lock(m_asyncObject)
			{
            	packet.Write((ushort)m_itemDataMap.Count);
				foreach(KeyValuePair<ushort, ItemData> item in m_itemDataMap)
				{
					item.Value.WriteToPacket(packet);
				}
            }
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
    		lock(m_asyncObject)
			{
        		// Clears the table, then re-adds each entry under the id read from the packet; a
        		// repeated id makes Add throw.
        		m_itemDataMap.Clear();
				ushort dataCount = packet.ReadUInt16();
            	for(ushort i=0; i<dataCount; ++i)
				{
					ItemData item = new ItemData();
					item.ReadFromPacket(packet);
					m_itemDataMap.Add(item.m_item_id, item);
				}
			}
		}
	}
}
