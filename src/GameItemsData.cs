/*
 * Holds the item catalogue as a dictionary from item id to GameItemData, filled by Create with
 * fixed entries and carried over the wire through the IPacketSerialize pair. Create needs an empty
 * map, since Dictionary.Add throws on a repeated id, and it stores the sum of item hash codes in
 * m_computedHashCode. ReadFromPacket only overwrites items already in the map and replaces
 * m_computedHashCode with the sender's value, so a later CheckHashCode tells whether the local
 * stats still add up to the sender's total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VallaDor;

public class GameItemsData : IPacketSerialize
{
	public GameItemsData()
	{
		m_itemDataMap = new Dictionary<UInt16, GameItemData>();
	}

	/// <summary>
	/// Keyed by m_item_id; Create is the only code here that adds entries, and ReadFromPacket never
	/// adds or removes any.
	/// </summary>
	public Dictionary<ushort, GameItemData> m_itemDataMap { get; protected set; }

	public int m_computedHashCode;

	/// <summary>
	/// Fields not assigned for an item keep the GameItemData defaults: zero stats, m_unique false
	/// and m_maxCount 1.
	/// </summary>
	public void Create()
	{
		GameItemData itemData;

		// 근접 딜러 아이템.
		//
		itemData = new GameItemData( 1001, GameItemData.Type.Equip );
		itemData.m_name = "도란의 검";
		itemData.m_description = string.Empty;
		itemData.m_price = 440;
		itemData.m_hp = 70;
		itemData.m_phy_att = 7;
		itemData.m_life_steal_percent = 0.03f;
		// Add throws if the id is already present, so calling Create a second time fails at the
		// first item.
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 1002, GameItemData.Type.Equip );
		itemData.m_name = "곡괭이";
		itemData.m_description = string.Empty;
		itemData.m_price = 875;
		itemData.m_phy_att = 25;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 1003, GameItemData.Type.Equip );
		itemData.m_name = "BF 대검";
		itemData.m_description = string.Empty;
		itemData.m_price = 1550;
		itemData.m_phy_att = 50;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 1004, GameItemData.Type.Equip );
		itemData.m_name = "단검";
		itemData.m_description = string.Empty;
		itemData.m_price = 450;
		itemData.m_att_speed_percent = 0.15f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 1005, GameItemData.Type.Equip );
		itemData.m_name = "흡혈의 낫";
		itemData.m_description = string.Empty;
		itemData.m_price = 800;
		itemData.m_phy_att = 10;
		itemData.m_life_steal_percent = 0.08f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		// unique
		itemData = new GameItemData( 1101, GameItemData.Type.Equip );
		itemData.m_name = "몰락한 왕의 검";
		itemData.m_description = string.Empty;
		itemData.m_price = 3200;
		itemData.m_unique = true;
		itemData.m_phy_att = 30;
		itemData.m_att_speed_percent = 0.4f;
		itemData.m_life_steal_percent = 0.1f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 1102, GameItemData.Type.Equip );
		itemData.m_name = "무한의 검";
		itemData.m_description = string.Empty;
		itemData.m_price = 3800;
		itemData.m_unique = true;
		itemData.m_phy_att = 80;
		itemData.m_critical_percent = 0.25f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		// 마법사 아이템
		//
		itemData = new GameItemData( 3001, GameItemData.Type.Equip );
		itemData.m_name = "도란의 링";
		itemData.m_description = string.Empty;
		itemData.m_price = 400;
		itemData.m_hp = 60;
		itemData.m_mag_att = 15;
		itemData.m_mp_regen = 3;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 3002, GameItemData.Type.Equip );
		itemData.m_name = "방출의 마법봉";
		itemData.m_description = string.Empty;
		itemData.m_price = 860;
		itemData.m_mag_att = 40;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 3003, GameItemData.Type.Equip );
		itemData.m_name = "쓸데없이 큰 지팡이";
		itemData.m_description = string.Empty;
		itemData.m_price = 1600;
		itemData.m_mag_att = 80;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 3004, GameItemData.Type.Equip );
		itemData.m_name = "여신의 눈물";
		itemData.m_description = string.Empty;
		itemData.m_price = 720;
		itemData.m_mp = 250;
		itemData.m_mp_regen_percent = 0.25f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 3101, GameItemData.Type.Equip );
		itemData.m_name = "아테나의 부정한 성배";
		itemData.m_description = string.Empty;
		itemData.m_price = 2700;
		itemData.m_unique = true;
		itemData.m_mag_att = 60;
		itemData.m_mag_def = 25;
		itemData.m_mp_regen_percent = 0.50f;
		itemData.m_cooldown_percent = 0.2f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 3102, GameItemData.Type.Equip );
		itemData.m_name = "라바돈의 죽음모자";
		itemData.m_description = string.Empty;
		itemData.m_price = 3300;
		itemData.m_unique = true;
		itemData.m_mag_att = 120;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		// 막기 아이템
		//

		itemData = new GameItemData( 6001, GameItemData.Type.Equip );
		itemData.m_name = "도란의 방패";
		itemData.m_description = string.Empty;
		itemData.m_price = 440;
		itemData.m_hp = 80;
		itemData.m_hp_regen = 6;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 6002, GameItemData.Type.Equip );
		itemData.m_name = "쇠사슬 조끼";
		itemData.m_description = string.Empty;
		itemData.m_price = 720;
		itemData.m_phy_def = 40;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 6003, GameItemData.Type.Equip );
		itemData.m_name = "거인의 허리띠";
		itemData.m_description = string.Empty;
		itemData.m_price = 1000;
		itemData.m_hp = 380;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		itemData = new GameItemData( 6101, GameItemData.Type.Equip );
		itemData.m_name = "란두인의 예언";
		itemData.m_description = string.Empty;
		itemData.m_price = 2850;
		itemData.m_unique = true;
		itemData.m_phy_def = 70;
		itemData.m_hp = 500;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		// 기타 아이템.
		//

		itemData = new GameItemData( 7001, GameItemData.Type.Equip );
		itemData.m_name = "삼위일체";
		itemData.m_description = string.Empty;
		itemData.m_price = 3703;
		itemData.m_unique = true;
		itemData.m_phy_att = 30;
		itemData.m_mag_att = 30;
		itemData.m_att_speed_percent = 0.3f;
		itemData.m_critical_percent = 0.1f;
		itemData.m_hp = 250;
		itemData.m_mp = 200;
		itemData.m_move_speed = 0.08f;
		m_itemDataMap.Add( itemData.m_item_id, itemData );

		// Taken after every item is added; item 1002, for example, contributes 25 attack + 875
		// price + 1 max count = 901, because its other hashed fields are zero. Ids, types, names,
		// descriptions and the unique flag never enter the sum.
		m_computedHashCode = GetHashCode();
	}

	/// <summary>
	/// Returns null rather than throwing for an unknown id, so callers must check the result.
	/// </summary>
	public GameItemData GetData( UInt16 id )
	{
		GameItemData result;
		if (!m_itemDataMap.TryGetValue( id, out result )) {
			return null;
		}

		return result;
	}

	public List<GameItemData> GetDataList()
	{
		// Builds a new list on each call, so callers may reorder or trim it without touching the
		// map; the items in it are the same objects the map holds.
		return new List<GameItemData>( m_itemDataMap.Values );
	}

	/// <summary>
	/// A false result means some hashed stat, price or max count differs from when
	/// m_computedHashCode was set by Create or ReadFromPacket.
	/// </summary>
	public bool CheckHashCode()
	{
		if (m_computedHashCode == GetHashCode()) {
			return true;
		}

		return false;
	}

	public override int GetHashCode()
	{
		// Addition does not depend on the dictionary's enumeration order, but moving the same
		// amount of a stat from one item to another leaves the total unchanged.
		int hashCode = 0;
		foreach (KeyValuePair<UInt16, GameItemData> item in m_itemDataMap) {
			hashCode += item.Value.GetHashCode();
		}

		return hashCode;
	}

	public void WriteToPacket( SendPacket packet )
	{
		// Cast to UInt16 to match the ReadUInt16 on the reading side.
		packet.Write( ( UInt16 )m_itemDataMap.Count );
		foreach (KeyValuePair<UInt16, GameItemData> item in m_itemDataMap) {
			// Each item writes its own id first, which ReadFromPacket reads back before passing
			// the rest to GameItemData.ReadFromPacket.
			item.Value.WriteToPacket( packet );
		}

		packet.Write( m_computedHashCode );
	}

	public void ReadFromPacket( ReceivePacket packet )
	{
		UInt16 num = packet.ReadUInt16();
		for (short i = 0; i < num; i++) {
			// GameItemData.ReadFromPacket does not read the id, so it is consumed here to pick the
			// target item and keep the stream aligned.
			UInt16 itemID = packet.ReadUInt16();

			if (m_itemDataMap.ContainsKey( itemID )) {
				GameItemData itemData = m_itemDataMap[itemID];
				// Overwrites type, name, description and every stat of the existing object in
				// place; its dictionary key is left as it was.
				itemData.ReadFromPacket( packet );
			}
			else {
				GameItemData itemData = new GameItemData();
				// Reading into a temporary object moves the packet past an unknown item's fields;
				// the object is then dropped and the map is unchanged.
				itemData.ReadFromPacket( packet );
			}
		}

		m_computedHashCode = packet.ReadInt32();
	}
}
