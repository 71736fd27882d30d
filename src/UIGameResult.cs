/*
 * When enabled, sends the controlled actor's match statistics to the server and shows a bottom ad
 * banner. The reply handler fills in the rank, the stats, the top three and the hero's chat line,
 * then reveals the result window. A score above zero unlocks hero chat; a submit sends one line,
 * and its reply updates the shown chat. Exit goes to the main lobby, and retry replays the game or
 * shows an interstitial ad.
 */
using UnityEngine;
using System.Text;

public class UIGameResult : MonoBehaviour
{
    public GameObject m_resultWindow;
    public UILabel m_rankLabel;
    public UILabel m_pointLabel;
    public GameObject[] m_starObject;

    public UILabel m_top3RankLabel;

    public UILabel m_chatLabel;
    public UIInput m_chatInput;

    /// <summary>
    /// Set to true only when a result with game points above zero arrives; until then chat
    /// submissions are refused with a tip.
    /// </summary>
    bool possibleChat;

	void OnEnable()
    {
        Actor actor = ActorManager.Instance.GetControlActor( );
        GameServer.HeroInfo myHero = actor.GetHeroInfo( );

        // If the item data hash check fails, no result is requested and a hack report is sent
        // instead, so the result window is not opened by this path.
        if( GameServer.ServerData.Instance.m_gameItemsData.CheckHashCode( ) )
        {
            NetworkManager.Instance.m_gameNetClient.RequestGameResult( new GameNetClient.RequestInfo( new VallaDor.NetClient.ProcessPacketFunction( OnReceiveGameResult ), true, true ),
                myHero.m_heroData.m_hero_id,
                actor.m_game_point.value,
                actor.m_minion_count.value,
                actor.m_total_attack_damage.value,
                actor.m_kiting.value,
                actor.m_level.value,
                ( int )GameManager.Instance.m_elapsedTime.value,
                GameManager.Instance.m_killLizardElder.value,
                GameManager.Instance.m_killAncientGolem.value,
                GameManager.Instance.m_killDragon.value
                );
        }
        else
        {
            NetworkManager.Instance.m_gameNetClient.RequestFindHack( "[클라감지] 게임아이템 해킹" );
        }

		AdManager.Instance.ShowBottomBanner( );

    }

	void OnDisable()
    {
		// Hides the banner shown in OnEnable, so it does not outlive the result panel.
		AdManager.Instance.HideBanner( );
	}

    void Update()
    {

    }

    public void OnClickExitButton()
    {
        SceneManager.Instance.ChangeScene( SceneManager.SceneType.Lobby, SceneManager.LobbyType.Main );
    }

    public void OnClickRetryButton()
    {
		// When the play count is a multiple of five, including zero, an interstitial is shown and
		// this handler does not change the scene itself; for example, count 10 shows the ad and
		// count 11 replays at once.
		if(SceneManager.Instance.m_gamePlayCount % 5 == 0)
        {
			AdManager.Instance.ShowRetryInterstitial( );
		}
		else
		{
			SceneManager.Instance.ChangeScene( SceneManager.SceneType.Game, SceneManager.LobbyType.Main );
		}
    }

    public void OnSubmitHeroChat()
    {
        if( !possibleChat )
        {
            MsgManager.Instance.ShowTip( "점수가 있어야 채팅이 가능해요" );
            return;
        }

        Actor actor = ActorManager.Instance.GetControlActor( );
        GameServer.HeroInfo myHero = actor.GetHeroInfo( );

        NetworkManager.Instance.m_gameNetClient.RequestHeroChat( new GameNetClient.RequestInfo( new VallaDor.NetClient.ProcessPacketFunction( OnReceiveHeroChat ), true, true ),
                             myHero.m_heroData.m_hero_id,
                             actor.m_game_point.value,
                             m_chatInput.value
                              );

        // The input is cleared as soon as the request is sent, before any reply arrives.
        m_chatInput.value = string.Empty;
    }

    public void OnReceiveGameResult( VallaDor.ReceivePacket receivePacket )
    {
        // The fields must be read in the order the packet holds them: hero id, hero info, score,
        // rank gap, four counters, player info, hero chat, then three ranking entries; any misstep
        // shifts every later read.
        ushort heroId = receivePacket.ReadUInt16( );
        GameServer.HeroInfo heroInfo = NetworkManager.Instance.m_gameNetClient.m_heros.GetHeroInfo( heroId );
        receivePacket.Read( heroInfo );

        uint resultScore = receivePacket.ReadUInt32( );
        int rankGap = receivePacket.ReadInt32( );
        uint gamePoint = receivePacket.ReadUInt32( );
        uint minion_count = receivePacket.ReadUInt32( );
        uint total_attack_damage = receivePacket.ReadUInt32( );
        uint kiting = receivePacket.ReadUInt32( );


        receivePacket.Read( NetworkManager.Instance.m_gameNetClient.m_playerInfo );

        GameServer.HeroChat heroChat = GameServer.ServerData.Instance.m_herosChat.GetHeroChat( heroId );
        receivePacket.Read( heroChat );

        // A negative gap means the rank rose; at rank 12 with a gap of -3 the label shows 12 with
        // an up arrow and 3, while a gap of zero or more shows a dash.
        if( rankGap < 0 )
        {
            m_rankLabel.text = string.Format( LocalizationManager.Instance.GetText( "내 랭킹 {0}  (↑{1})" ), heroInfo.m_rank, -rankGap );
        }
        else
        {
            m_rankLabel.text = string.Format( LocalizationManager.Instance.GetText( "내 랭킹 {0}  (-)" ), heroInfo.m_rank );
        }

        // Five lines, in order: game points, minion count, total attack damage, kiting and result
        // score.
        m_pointLabel.text = string.Format( "{0}\n{1}\n{2}\n{3}\n{4}", gamePoint, minion_count, total_attack_damage, kiting, resultScore );
        m_chatLabel.text = heroChat.m_chatString;

        StringBuilder sb = new StringBuilder( );
        // All three entries are always read, even empty ones, so the packet stays aligned; entries
        // with an empty nickname add no text, and a newline follows only the first and second
        // entries.
        for( int i = 0; i < 3; i++ )
        {
            string nickname = receivePacket.ReadString( );
            uint rankScore = receivePacket.ReadUInt32( );

            if( nickname.Length == 0 ) continue;

            sb.AppendFormat( LocalizationManager.Instance.GetText( "{0}위 {1}({2}점)" ), i + 1, nickname, rankScore );
            if( i < 2 )
            {
                sb.Append( "\n" );
            }
        }
        m_top3RankLabel.text = sb.ToString( );

        // A zero-point match leaves chat locked.
        if( gamePoint > 0 )
        {
            possibleChat = true;
        }

        m_resultWindow.SetActive( true );

    }

    public void OnReceiveHeroChat( VallaDor.ReceivePacket receivePacket )
    {
        // The first byte is an error code; on any code other than success, nothing more is read
        // and a tip is shown instead.
        GameServer.NetErrorDefine netError = ( GameServer.NetErrorDefine )receivePacket.ReadByte( );
        if( netError == GameServer.NetErrorDefine.Success )
        {
            ushort heroId = receivePacket.ReadUInt16( );
            GameServer.HeroChat heroChat = GameServer.ServerData.Instance.m_herosChat.GetHeroChat( heroId );
            receivePacket.Read( heroChat );

            m_chatLabel.text = heroChat.m_chatString;
        }
        else
        {
            MsgManager.Instance.ShowTip( "한판에 한마디씩만 남기실 수 있어요" );
        }
    }
}
