/*
 * Keeps the player's items in five fixed slots, each null for empty or holding item data with an
 * encrypted count. Insert stacks onto an existing stack of that ID when its max count allows and
 * otherwise takes the first empty slot; Delete subtracts a quantity and clears the slot at zero.
 */
using System;
using System.Collections.Generic;
using GameServer;
using VallaDor;

public class GameItemInfo
{
    public GameItemData m_itemData { get; protected set; }
    public SecureInt32 m_itemCount { get; protected set; }

    /// <summary>
    /// Init zeroes the count before the given count is stored, so the SecureInt32 has to be created
    /// first.
    /// </summary>
    public GameItemInfo(GameItemData itemData, int itemCount)
    {
        this.m_itemCount = new SecureInt32();

        this.m_itemData = itemData;
        this.Init();

        this.m_itemCount.value = itemCount;
    }

    public void Init()
    {
        this.m_itemCount.value = 0;
    }

    public void SetCount(int count)
    {
        this.m_itemCount.value = count;
    }

    /// <summary>
    /// Rejects the whole amount rather than clamping: with a max of 10, a count of 8 plus 3 returns
    /// false and stays 8.
    /// </summary>
    public bool IncreaseCount(int count)
    {
        if (m_itemCount.value + count > m_itemData.m_maxCount) return false;
        
        this.m_itemCount.value += count;

        return true;
    }

    public bool DecreaseCount(int count)
    {
        if (m_itemCount.value < count) return false;

        this.m_itemCount.value -= count;

        return true;
    }
}

public class GameItems
{
    public List<GameItemInfo> m_itemList { get; protected set; }

    public GameItems()
    {
        // Five null entries are five empty slots; later code only replaces entries, so the list
        // length stays 5.
        this.m_itemList = new List<GameItemInfo>(5);

        for (int i = 0; i < 5; i++)
        {
            this.m_itemList.Add(null);
        }
    }

    public void Init()
    {
        for (int i = 0; i < m_itemList.Count; i++ )
        {
            m_itemList[i] = null;
        }
    }

    public List<GameItemInfo> GetList()
    {
        // Shallow copy: changing the returned list leaves the slots alone, but the items in it are
        // the same objects.
        List<GameItemInfo> result = new List<GameItemInfo>(m_itemList);

        return result;
    }

    public GameItemInfo GetData(int index)
    {
        return m_itemList[index];
    }

    public int GetCount()
    {
        return m_itemList.Count;
    }

    public GameItemInfo FindData(UInt16 itemID)
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            GameItemInfo itemInfo = m_itemList[i];

            if (itemInfo == null) continue;
            if (itemInfo.m_itemData.m_item_id == itemID) return itemInfo;
        }

        return null;
    }

    public bool ExistUniqueItem(UInt16 itemID)
    {
        GameItemInfo itemInfo = FindData(itemID);
        if (itemInfo == null) return false;
        if (itemInfo.m_itemData.m_unique == false) return false;

        return true;
    }

    public int GetEmptySlot()
    {
        for (int i = 0; i < m_itemList.Count; i++)
        {
            GameItemInfo itemInfo = m_itemList[i];
            if (itemInfo == null) return i;
        }

        return -1;
    }

    /// <summary>
    /// Returns 0 when at least count is held, 1 when no slot has the ID, and 2 when the held count
    /// is smaller.
    /// </summary>
    public int IsExistItem(UInt16 itemID, int count)
    {
        GameItemInfo itemInfo = FindData(itemID);
        if (itemInfo == null) return 1;
        if (itemInfo.m_itemCount.value < count) return 2;

        return 0;
    }

    public bool Insert(UInt16 itemID, int count)
    {
        if (itemID == 0) return false;
        if (ExistUniqueItem(itemID)) return false;

        GameItemInfo itemInfo = FindData(itemID);
        // FindData returns the first stack only; if adding would pass its max, the items start
        // another stack of the same ID in an empty slot.
        if (itemInfo != null)
        {
            if (itemInfo.IncreaseCount(count)) return true;
        }

        int emptySlot = GetEmptySlot();
        if (emptySlot < 0) return false;

        m_itemList[emptySlot] = new GameItemInfo(ServerData.Instance.m_gameItemsData.GetData(itemID), count);

        return true;
    }

    public bool Delete(int index, int count)
    {
        GameItemInfo itemInfo = GetData(index);
        if (itemInfo == null) return false;
        if (itemInfo.m_itemCount.value < count) return false;
        if (itemInfo.m_itemCount.value == count)
        {
            m_itemList[index] = null;
        }
        else
        {
            itemInfo.DecreaseCount(count);
        }

        return true;
    }
}
