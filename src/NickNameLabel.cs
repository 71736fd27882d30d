/*
 * Holds the room slot number for a nickname label, and shows the player's nickname.
 */
using UnityEngine;

public class NickNameLabel : MonoBehaviour
{
	public byte m_roomSlot = 0;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		GetComponent<UILabel>().text = NetworkManager.Instance.m_gameNetClient.m_playerInfo.m_nickname;
	}
}
