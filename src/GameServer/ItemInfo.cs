/*
 * Tracks how many of one item a user owns, tied to the item_info table by user index and item id.
 * The item_id column is not stored as its own field. Reading it returns the bound ItemData's id,
 * and writing it looks the ItemData up in ServerData, so database loads resolve the item
 * definition. Counts change through SetCount, IncreaseCount and DecreaseCount, and the packet form
 * is only the id and the count.
 */
namespace GameServer
{
    // 현재 유저가 보유한 아이템
    // 추가 데이터를 포함한 정보
    [VallaDor.AttrDBTable("item_info", "user_index", "item_id")]
    public class ItemInfo : VallaDor.IPacketSerialize
    {
        object                          m_asyncObject;

		[VallaDor.AttrDBField]
		protected uint user_index;					// 유저 고유 id

        public ItemData					m_itemData { get; protected set; }

        [VallaDor.AttrDBField]
        public ushort					item_id
        {
            // Requires m_itemData to be bound.
            get { return m_itemData.m_item_id; }
            set { m_itemData = ServerData.Instance.m_itemsData.GetData(value); }
        }        
        
        [VallaDor.AttrDBField]
        public uint item_count { get; protected set; }
        
		public ItemInfo()
        {
            m_asyncObject = new object();
            Init();
        }

        public ItemInfo(ItemData itemData)
        {
            m_asyncObject = new object();
            m_itemData = itemData;
            Init();
            // Init zeroes the count first, so an item created from ItemData starts at 1.
            item_count = 1;
        }
        
        public void Init()
        {
            lock(m_asyncObject)
			{
				item_count = 0;
			}
        }

        public bool SetInfo(ushort id, uint count)
        {
            lock (m_asyncObject)
            {
                // An unknown id leaves m_itemData null and returns false without changing the
                // count.
                m_itemData = ServerData.Instance.m_itemsData.GetData(id);
                if (m_itemData == null)
                {
                    return false;
                }

                item_count = count;
            }

            return true;
        }

        public void SetCount(uint count)
        {
            item_count = count;
        }
		
		public void SetUserIndex(uint userIndex)
		{
			user_index = userIndex;
		}
		
		public void IncreaseCount(uint count)
		{
			lock(m_asyncObject)
			{
				item_count += count;
			}
		}
		
		public bool DecreaseCount(uint count)
        {
			lock(m_asyncObject)
			{
				// The count never goes below zero: with 3 owned, a request for 5 returns false and
				// keeps 3.
				if(item_count < count)
				{
					return false;
				}
				
				item_count -= count;
				return true; ;
			}
		}
		
		//--------------------
		//패킷 관련
		// 아이템 정보 : <u16 : ItemId> <u32 : Count>
		//--------------------
		public void WriteToPacket(VallaDor.SendPacket packet)
		{
			lock(m_asyncObject)
			{
				packet.Write(m_itemData.m_item_id);
				packet.Write(item_count);
			}
		}
		
		public void ReadFromPacket(VallaDor.ReceivePacket packet)
		{
			lock(m_asyncObject)
			{
				ushort itemID = packet.ReadUInt16();
				// An unknown id leaves m_itemData null, and Items.ReadFromPacket drops such
				// entries.
				m_itemData = ServerData.Instance.m_itemsData.GetData(itemID);
				
				item_count = packet.ReadUInt32();
			}
		}
    }
}
