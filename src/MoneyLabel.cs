/*
 * Writes the player's coins as a point/max text ending in a dollar sign to the UILabel, only when
 * it differs from the last text written.
 */
using UnityEngine;

public class MoneyLabel : MonoBehaviour
{
	private string m_prevText;

	// Use this for initialization
	void Start()
	{
		m_prevText = string.Empty;
	}

	// Update is called once per frame
	void Update()
	{
		int point = (int)NetworkManager.Instance.m_gameNetClient.m_playerInfo.m_coin;
		int maxPoint = 0;

		string text = point + "/" + maxPoint + "$";
		if (text != m_prevText)
		{
			UILabel label = gameObject.GetComponent<UILabel>();
			label.text = text;

			m_prevText = text;
		}
	}
}
