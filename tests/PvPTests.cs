using StandIn;
using UnityEngine;
using Xunit;

public class PvPTests : HostTest
{
    Account Account(string device = "player1") { return m_host.m_accounts.m_byDevice[device]; }

    void ShowPvP()
    {
        m_host.Call("LobbyMain", "ShowPvP");
        // The grid fills after the panel opens, so the wait is for its three opponent entries
        // rather than for the panel alone.
        Assert.True(m_host.WaitUntil(() => LobbyMain.Instance.m_pvpPanel.m_pvp.m_playerGrid.transform.childCount == 3));
    }

    Actor AttackFirstOpponent()
    {
        m_host.Call("UIPvPPlayerInfo", "OnClickBattleButton");
        Assert.Equal(GameManager.GameType.PvPOffence, Client.m_currentGameType);
        m_host.Click("HeroIconBig(Clone)#2");
        m_host.Call("UILobbyHeroDetail", "OnClickBackButton");
        m_host.Call("UILobbyHero", "OnClickStartButton");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Game" && ActorManager.Instance.GetControlActor() != null), "no game");
        m_host.Frame();
        return ActorManager.Instance.GetControlActor();
    }

    [Fact]
    public void PvPLobbyShowsTheRecordAndTheSuggestedOpponents()
    {
        StartInLobby();
        ShowPvP();
        string screen = m_host.Screen();
        Assert.Contains("m_pvp/m_battlePointLabel: 1100", screen);
        Assert.Contains("m_pvp/m_remainCountLabel: 3/3", screen);
        Assert.Contains("m_infoLabel: 이름 : 라이벌\\n순위 : 3\\n배틀포인트 : 1200", screen);
        Assert.Contains("이름 : 초보", screen);

        m_host.Call("UILobbyPvP", "OnClickDefenceDeckButton");
        Assert.Equal(GameManager.GameType.PvPDefence, Client.m_currentGameType);
        Assert.True(LobbyMain.Instance.m_heroDeckPanel.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void QuickMatchDialogSearchesUntilClosed()
    {
        StartInLobby();
        ShowPvP();
        m_host.Click("QuickMatchButton");
        Assert.Contains("m_messageLabel: Searching user", m_host.Screen());
        m_host.Wait(1.1f);
        Assert.Contains("m_messageLabel: Searching user..", m_host.Screen());

        m_host.Call("QuickMatchDialog", "OnClickCloseButton");
        Assert.DoesNotContain("Searching user", m_host.Screen());
        NoErrors();
    }

    [Fact]
    public void AnAttackLivedToTheClockIsWonRaisesTheRecordAndLowersTheOpponents()
    {
        StartInLobby();
        ShowPvP();
        uint opponentPoints = Account("player2").m_battlePoint;
        AttackFirstOpponent();
        Assert.Equal(GameManager.GameType.PvPOffence, GameManager.Instance.m_gameType);

        // Moving the elapsed time forward, rather than playing the stage out, is what brings the
        // win panel on the following frames.
        GameManager.Instance.m_elapsedTime.value = 939.9f;
        Assert.True(m_host.WaitUntil(() => UIGameMain.Instance.m_pvpWinPanel.gameObject.activeSelf));
        // The record was 1100 in the lobby, so 1130 is a gain of 30 for the win, seen alike by the
        // client and the account.
        Assert.Equal(1130u, Client.m_pvpInfo.m_battlePoint);
        Assert.Equal(1130u, Account().m_battlePoint);
        Assert.Equal(opponentPoints - GameServerStandIn.m_loseBattlePoint, Account("player2").m_battlePoint);

        m_host.Call("UIGamePvPWin", "OnClickedExitButton");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Lobby" && LobbyMain.Instance != null && LobbyMain.Instance.m_pvpPanel.gameObject.activeSelf));
        m_host.Wait(1);
        Assert.Contains("m_pvp/m_battlePointLabel: 1130", m_host.Screen());
        // With one attack used, the remaining count falls from 3/3 to 2/3.
        Assert.Contains("m_pvp/m_remainCountLabel: 2/3", m_host.Screen());
        NoErrors();
    }

    [Fact]
    public void AnAttackGivenUpIsLostAndCostsBattlePoints()
    {
        StartInLobby();
        ShowPvP();
        AttackFirstOpponent();
        m_host.Call("UIGame", "OnClickPauseButton");
        m_host.Call("UIGamePause", "OnClickExitButton");

        ClickThroughCutscenes(() => UIGameMain.Instance.m_pvpLosePanel.gameObject.activeSelf);
        // The record goes from 1100 before the attack to 1080 after giving up, so leaving through
        // the pause panel costs 20 points.
        Assert.Equal(1080u, Account().m_battlePoint);
        Assert.Equal(1080u, Client.m_pvpInfo.m_battlePoint);
        NoErrors();
    }

    [Fact]
    public void NoMoreThanThreeAttacksADay()
    {
        StartInLobby();
        Account().m_pvpPlayCount = 3;
        Client.RequestPvPStart(2);
        m_host.Wait(1);
        // The request was refused: the scene does not change and the count stays at 3.
        Assert.Equal("Lobby", PlayerLoop.LoadedScene);
        Assert.Equal(3, Account().m_pvpPlayCount);

        ShowPvP();
        Assert.Contains("m_pvp/m_remainCountLabel: 0/3", m_host.Screen());
        m_host.Call("UIPvPPlayerInfo", "OnClickBattleButton");
        // With no attacks left, the battle button shows the Korean notice and leaves the deck
        // panel shut.
        Assert.Contains("남아 있는 전투횟수가 부족합니다.", m_host.Screen());
        Assert.False(LobbyMain.Instance.m_heroDeckPanel.gameObject.activeSelf);
    }
}
