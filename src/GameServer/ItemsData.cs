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
