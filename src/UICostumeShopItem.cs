/*
 * Costume shop icon that keeps an item ID and shows the sprite named by that ID's decimal text.
 */
using UnityEngine;

public class UICostumeShopItem : MonoBehaviour
{
	private UISprite m_iconSprite;

	public ushort m_itemID
	{
		get;
		protected set;
	}

	void Awake()
	{
		m_iconSprite = GetComponent<UISprite>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void OnChange(UIToggle button)
	{
		if (button.value == false)
			return;

	}

	public void SetInfo(ushort itemID)
	{
		m_itemID = itemID;
		// For example, ID 42 shows sprite "42".
		m_iconSprite.spriteName = m_itemID.ToString();
	}
}
