/*
 * Main PvP panel. Each time it is enabled, it asks the server for recommended opponents. On a
 * Success reply it reads the data into the PvP info cached in Start and broadcasts Refresh through
 * the UI root, so panels such as UILobbyPvP redraw. Any other result leaves the screen unchanged.
 */
using UnityEngine;

public class UILobbyPvPMain : MonoBehaviour {
	public UILobbyPvP	m_pvp;

	private GameServer.PvPInfo	m_pvpInfo;

	// Use this for initialization
	void Start ()
	{
		m_pvpInfo = NetworkManager.Instance.m_gameNetClient.m_pvpInfo;
	}

	void OnEnable()
	{
		NetworkManager.Instance.m_gameNetClient.RequestPvPRecommendPlayer(OnPvPRecommendPlayer);
	}
	
	void OnDisable()
	{
	}

	void Refresh()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	//
	// UI EVENT HANDLE
	//

	public void OnClickBackButton()
	{
		LobbyMain.Instance.PopPanelState();
	}

	private void OnPvPRecommendPlayer(VallaDor.ReceivePacket receivePacket)
	{
		Debug.Log("OnPvPRecommendPlayer");
		
		// The first byte of the reply is the result code, and the rest of the packet is read only
		// when that code is Success.
		GameServer.NetErrorDefine result = (GameServer.NetErrorDefine)receivePacket.ReadByte();
		switch(result)
		{
		case GameServer.NetErrorDefine.Success:
			receivePacket.Read(m_pvpInfo);
			UIRoot.Broadcast("Refresh");
			break;

		case GameServer.NetErrorDefine.NotEnoughItem:
			break;

		default:
			break;
		}
	}
}
