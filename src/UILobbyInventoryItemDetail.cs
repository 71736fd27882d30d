/*
 * Shows one item's icon, name, owned count and description. SetInfo stores the item and redraws,
 * and enabling the window redraws from the stored item.
 */
using UnityEngine;

public class UILobbyInventoryItemDetail : MonoBehaviour {
	public UILabel	m_nameLabel;
	public UILabel	m_countLabel;
	public UILabel	m_descriptionLabel;
	public UIItemDataIcon	m_itemDataIcon;

	public GameServer.ItemInfo	m_itemInfo {protected set; get;}
	
	// Use this for initialization
	void Start () {
		// If no item is stored by the time Start runs, the window hides itself instead of showing
		// empty labels.
		if(m_itemInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
	}
	
	void OnEnable()
	{
		Refresh();
	}
	
	void OnDisable()
	{
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetInfo(GameServer.ItemInfo info)
	{
		m_itemInfo = info;

		Refresh();
	}

	void Refresh()
	{
		// With no item stored, the labels keep whatever they last showed.
		if(m_itemInfo == null)
			return;

		m_itemDataIcon.SetItemData(m_itemInfo.m_itemData);
		m_nameLabel.text = m_itemInfo.m_itemData.m_name;
		// The count is wrapped in NGUI colour tags, so a count of 5 becomes "[8080FF]5[-]" and is
		// drawn in that colour within the fixed text.
		m_countLabel.text = string.Format("보유 [8080FF]{0}[-] 개", m_itemInfo.item_count);
		m_descriptionLabel.text = m_itemInfo.m_itemData.m_description;
	}
}
