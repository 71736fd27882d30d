/*
 * Holds a user's inventory as a map from item id to ItemInfo, behind a single lock. Insert either
 * creates an entry with the given count or adds to an existing one. Delete subtracts, and it
 * removes the entry when the count reaches exactly zero. IsExistItem and GetItemCount are
 * read-only checks built on GetData. The packet methods send or rebuild the whole map as a 16-bit
 * count followed by each item's id and count.
 */
using System;
using System.Collections.Generic;
namespace GameServer
{
	public class Items : VallaDor.IPacketSerialize
	{
		object						m_asyncObject;

		public Dictionary<ushort, ItemInfo> m_itemMap { get; protected set; } // Key : ItemID, Value : <ItemInfo>

        public Items()
		{
            m_asyncObject = new object();
			m_itemMap = new Dictionary<ushort, ItemInfo>();
		}
		
		public void Init()
		{
            lock(m_asyncObject)
			{
				m_itemMap.Clear();
			}
		}
		
		// 아이템이 있는지 검사
		public ItemInfo GetData(ushort itemID)
		{
            ItemInfo info;
            lock (m_asyncObject)
            {
                if (m_itemMap.TryGetValue(itemID, out info) == false)
                {
                    return null;
                }
            }
            
			return info;
		}

		// 아이템이 있는지 검사
		public int IsExistItem(ushort itemID, uint count)
		{
			// Result codes: 0 means enough are owned, 1 means none are owned, and 2 means some are
			// owned but fewer than count. Example: owning 3 and asking for 5 returns 2.
			ItemInfo info = GetData(itemID);
			if(info == null)
			{
				return 1;
			}
			
			if(info.item_count < count)
			{
				return 2;
			}
			
			return 0;
		}

		// 특정 아이템의 개수 조회
		public uint GetItemCount(ushort itemID)
		{
			ItemInfo info = GetData(itemID);
			if(info == null)
			{
				return 0;
			}
			
			return info.item_count;
		}

		// 아이템 추가
		public void Insert(ushort itemID, uint count)
		{
			// Id 0 is never stored.
			if (itemID == 0)
			{
				return;
			}
			
			lock(m_asyncObject)
			{
				// GetData re-enters the same lock, which the owning thread is allowed to do.
				ItemInfo info = GetData(itemID);
				if (info == null)
				{
					info = new ItemInfo(ServerData.Instance.m_itemsData.GetData(itemID));
					// SetCount replaces the constructor's starting count of 1 with the requested
					// amount.
					info.SetCount(count);
					m_itemMap.Add(itemID, info);
				}
				else
				{
					info.IncreaseCount(count);
				}
			}
		}

		// 아이템 추가
		public void Insert(List<ushort> itemList)
		{
			// Each id adds one, so a repeated id accumulates: the list 7, 7 raises item 7 by 2.
			foreach(var itemID in itemList)
			{
                Insert(itemID, 1);
			}
		}

		// 아이템 제거
		public bool Delete(ushort itemID, uint count)
		{
			lock(m_asyncObject)
			{
				ItemInfo info = GetData(itemID);
				if(info == null)
				{
					return false;
				}
				
				if(info.item_count < count)
				{
					return false;
				}
				
				// Example: owning 5, deleting 5 removes the entry entirely, while deleting 3
				// leaves 2 through DecreaseCount.
				if(info.item_count == count)
				{
					m_itemMap.Remove(itemID);
				}
				else
				{
					return info.DecreaseCount(count);
				}
				
				return true;
			}
		}

		// 패킷을 보낼때 쓰는 함수
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
    		lock(m_asyncObject)
			{
				packet.Write((ushort)m_itemMap.Count);
				foreach(KeyValuePair<ushort, ItemInfo> item in m_itemMap)
				{
					item.Value.WriteToPacket(packet);
				}
			}
		}
		
		// 패킷을 받을때 쓰는 함수
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
        		m_itemMap.Clear();
				ushort itemCount = packet.ReadUInt16();
    			for(ushort i=0; i<itemCount; ++i)
				{
					ItemInfo item = new ItemInfo();
					item.ReadFromPacket(packet);
					// Entries whose id is not in the item table are skipped, so the map can end up
					// smaller than the count read.
					if (item.m_itemData != null)
						m_itemMap.Add(item.m_itemData.m_item_id, item);
				}
			}
		}
	}
}
