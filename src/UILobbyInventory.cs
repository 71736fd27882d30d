/*
 * Builds the inventory screen each time it is shown, by instantiating one item icon into the grid
 * per entry of the client's item map and wiring each icon's click to open the detail window for
 * that item. Hiding the screen destroys every icon, so the grid always reflects the item map as it
 * was at the last enable.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILobbyInventory : MonoBehaviour {
	public UIGrid	m_itemGrid;
	public UILobbyInventoryItemDetail	m_itemDetailWindow;

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
		foreach(KeyValuePair<ushort, GameServer.ItemInfo> items in NetworkManager.Instance.m_gameNetClient.m_items.m_itemMap)
		{
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("UI/Common/ItemIcon"));
			obj.transform.parent = m_itemGrid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			UIItemIcon itemIcon = obj.GetComponent<UIItemIcon>();
			itemIcon.SetItemInfo(items.Value);

			UIEventTrigger eventTrigger = obj.GetComponent<UIEventTrigger>();
			// The lambda captures itemIcon, which is declared inside the loop body, so each icon's
			// click passes its own icon rather than the last one created.
			eventTrigger.onClick.Add(new EventDelegate(()=>{OnClickItemIcon(itemIcon);}));
		}

		m_itemGrid.Reposition();

		// The detail window starts hidden and empty; clearing its item also makes its Start and
		// Refresh return early.
		m_itemDetailWindow.gameObject.SetActive(false);
		m_itemDetailWindow.SetInfo(null);
	}

	void OnDisable()
	{
		// Destroy is deferred to the end of the frame, so childCount and the child indices stay
		// stable while this loop runs.
		for(int i = 0; i < m_itemGrid.transform.childCount; ++i)
			GameObject.DestroyObject(m_itemGrid.transform.GetChild(i).gameObject);
	}

	
	// Update is called once per frame
	void Update () {
	}

	//
	// UI EVENT HANDLE
	//

	public void OnClickBackButton()
	{
		LobbyMain.Instance.PopPanelState();
	}

	public void OnClickItemIcon(UIItemIcon itemIcon)
	{
		m_itemDetailWindow.SetInfo(itemIcon.m_itemInfo);
		m_itemDetailWindow.gameObject.SetActive(true);
	}
}
