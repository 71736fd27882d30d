/*
 * Shows the player's battle points and remaining fights, and opens the hero deck for defence
 * setup. Its private Refresh is reached by name through the "Refresh" broadcast that
 * UILobbyPvPMain sends after a successful reply.
 */
using UnityEngine;

public class UILobbyPvP : MonoBehaviour {
	public UILabel	m_battlePointLabel;
	public UILabel	m_remainCountLabel;
	public UIGrid	m_defenceDeckGrid;
	public UIGrid	m_playerGrid;

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
		for(int i = 0; i < m_playerGrid.transform.childCount; ++i)
			GameObject.DestroyObject(m_playerGrid.transform.GetChild(i).gameObject);

		for(int i = 0; i < m_defenceDeckGrid.transform.childCount; ++i)
			GameObject.DestroyObject(m_defenceDeckGrid.transform.GetChild(i).gameObject);
	}

	/// <summary>
	/// Refresh clears both grids through OnDisable, puts an entry for each suggested opponent in the
	/// player grid and fills the labels. For example, 3 fights left out of 5 reads "3/5".
	/// </summary>
	void Refresh()
	{
		OnDisable();

		GameServer.PvPInfo pvpInfo = NetworkManager.Instance.m_gameNetClient.m_pvpInfo;
		foreach(GameServer.PvPPlayerInfo playerInfo in pvpInfo.m_pvpPlayersInfo)
		{
			if(playerInfo.m_userIndex == 0)
				continue;

			GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Common/PvPPlayerInfo"));
			go.transform.parent = m_playerGrid.transform;
			go.GetComponent<UIPvPPlayerInfo>().SetInfo(playerInfo);
		}
		m_playerGrid.Reposition();

		m_battlePointLabel.text = pvpInfo.m_battlePoint.ToString();
		m_remainCountLabel.text = string.Format("{0}/{1}", pvpInfo.GetRemainPlayCount(), pvpInfo.GetMaxPlayCount());
	}

	// Update is called once per frame
	void Update () {
	}

	//
	// UI EVENT HANDLE
	//
	public void OnClickDefenceDeckButton()
	{
		// The game type is set to PvPDefence before the hero deck opens; UIPvPPlayerInfo sets
		// PvPOffence on the same path.
		NetworkManager.Instance.m_gameNetClient.SetCurrentGameType(GameManager.GameType.PvPDefence);
		LobbyMain.Instance.ShowHeroDeck();
	}
}
