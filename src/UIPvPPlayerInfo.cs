/*
 * One suggested opponent, showing level, name, rank and battle points, with a button that starts
 * an attack on that opponent.
 */
using UnityEngine;

public class UIPvPPlayerInfo : MonoBehaviour 
{
	public UITexture	m_pictureTexture;
	public UILabel		m_levelLabel;
	public UILabel		m_infoLabel;

	private GameServer.PvPPlayerInfo	m_playerInfo;
	
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// The Refresh broadcast redraws this entry from the info stored by the last SetInfo.
	/// </summary>
	void Refresh()
	{
		SetInfo(m_playerInfo);
	}

	public void SetInfo(GameServer.PvPPlayerInfo playerInfo)
	{
		m_playerInfo = playerInfo;

		m_levelLabel.text = playerInfo.m_level.ToString();
		m_infoLabel.text = string.Format("이름 : {0}\n순위 : {1}\n배틀포인트 : {2}", playerInfo.m_nickname, playerInfo.m_rank, playerInfo.m_battlePoint);
	}

	public void OnClickBattleButton()
	{
		// An attack starts only when at least one fight remains. Otherwise a tip is shown and
		// nothing else changes.
		if(NetworkManager.Instance.m_gameNetClient.m_pvpInfo.GetRemainPlayCount() > 0)
		{
			// The opponent's user index and the PvPOffence type are stored on the client before
			// the hero deck screen opens.
			NetworkManager.Instance.m_gameNetClient.m_pvpInfo.SetCurrentPvPUserIndex(m_playerInfo.m_userIndex);
			NetworkManager.Instance.m_gameNetClient.SetCurrentGameType(GameManager.GameType.PvPOffence);
			LobbyMain.Instance.ShowHeroDeck();
		}
		else
		{
			MsgManager.Instance.ShowTip("남아 있는 전투횟수가 부족합니다.");
		}
	}

	public void OnClickDetailInfoButton()
	{
	}
}
