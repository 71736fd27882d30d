/*
 * Equipment slot icon for a hero. SetInfo reads the hero's equip at the given index and shows that
 * item's icon. For an empty slot, it shows a green or yellow plus depending on IsExistItem's
 * result, or hides the sprite. Refresh repeats SetInfo with the stored hero and index.
 */
using UnityEngine;
using GameServer;

public class UIHeroIconBigEquip : MonoBehaviour
{
	private UISprite m_item;

	public HeroInfo m_heroInfo
	{
		get;
		protected set;
	}

	public byte m_equipIndex
	{
		get;
		protected set;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void Refresh()
	{
		SetInfo(m_heroInfo, m_equipIndex);
	}

	public void SetInfo(HeroInfo info, byte equipIndex)
	{
		m_item = GetComponent<UISprite>();

		m_heroInfo = info;
		m_equipIndex = equipIndex;

		HeroInfo.Equip equip = info.m_equips[m_equipIndex];
		if (equip.m_itemID == 0)
		{
			ushort equipType = (ushort)(m_equipIndex + 1);
			int type = NetworkManager.Instance.m_gameNetClient.m_items.IsExistItem(equipType, 1);
			if (type == 0)
			{
				m_item.enabled = true;
				m_item.spriteName = "icon_plus_green";
			}
			else if (type == 2)
			{
				m_item.enabled = true;
				m_item.spriteName = "icon_plus_yellow";
			}
			else
			{
				m_item.enabled = false;
			}
		}
		else
		{
			m_item.enabled = true;

			ItemData item = ServerData.Instance.m_itemsData.GetData(equip.m_itemID);

			// The sprite name is the item's ID as text, taken from the server item data.
			m_item.spriteName = string.Format("{0}", item.m_item_id);
		}
	}
}
