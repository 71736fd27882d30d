using GameServer;
using StandIn;
using UnityEngine;
using Xunit;

public class ResultTests : HostTest
{
    Account Account() { return m_host.m_accounts.m_byDevice["player1"]; }

    /// <summary>
    /// Each round spawns a minion with 30 hp beside the hero, attacks once and waits two seconds,
    /// so each round is one kill; five rounds make the 100 points checked below.
    /// </summary>
    void LastHit(Actor hero, int minions)
    {
        for (int i = 0; i < minions; ++i)
        {
            EnemyMinionBeside(hero, 30);
            m_host.Call("UIGame", "OnClickAttackButton");
            m_host.Wait(2);
        }
    }

    [Fact]
    public void WonStageSendsItsFiguresAndPaysTheDungeonsReward()
    {
        Actor hero = StartGame();
        long coin = Client.m_playerInfo.m_coin;
        LastHit(hero, 5);
        Assert.Equal(100u, hero.m_game_point.value);
        EndStage();

        UIGameMain main = UIGameMain.Instance;
        Assert.True(main.m_winPanel.gameObject.activeSelf);
        Assert.False(main.m_gamePanel.gameObject.activeSelf);
        // The label opens with the points and then the kill count, 100 and then 5.
        Assert.StartsWith("100\n5\n", main.m_resultPanel.m_pointLabel.text);
        Assert.Equal("내 랭킹 1  (-)", main.m_resultPanel.m_rankLabel.text);
        Assert.Equal("1위 모험가(100점)\n", main.m_resultPanel.m_top3RankLabel.text);

        Assert.Equal(1, Client.m_dungeonResultInfo.m_clearLevel);
        Assert.Equal(1, Client.m_dungeons.GetInfo(1014).m_clear_level);
        Assert.Equal(1, Account().m_dungeons.GetInfo(1014).m_clear_level);
        // The reward lands on both sides: the client's coin and the account's coin each rise by
        // 800 from the figure read before the stage.
        Assert.Equal(coin + 800, Client.m_playerInfo.m_coin);
        Assert.Equal(coin + 800, Account().m_playerInfo.m_coin);
        Assert.Equal(100u, Account().m_heros.GetHeroInfo(2).m_top_game_point);

        // The coin and exp labels are read only after three seconds, once the win panel has shown
        // them.
        m_host.Wait(3);
        Assert.Equal("800", main.m_winPanel.m_coinLabel.GetComponent<UILabel>().text);
        Assert.Equal("80", main.m_winPanel.m_expLabel.GetComponent<UILabel>().text);
        Assert.True(main.m_winPanel.m_star[0].gameObject.activeSelf);
        Assert.True(main.m_winPanel.m_innerWindow.activeSelf);
        NoErrors();
    }

    [Fact]
    public void ChatIsOpenAfterScoringOnceAGame()
    {
        Actor hero = StartGame();
        LastHit(hero, 1);
        EndStage();

        UIGameResult result = UIGameMain.Instance.m_resultPanel;
        // One kill earns the score that chat needs; the first line goes through with the player's
        // name and clears the input.
        result.m_chatInput.value = "잘 부탁해";
        m_host.Call("UIGameResult", "OnSubmitHeroChat");
        Assert.True(m_host.WaitUntil(() => result.m_chatLabel.text.Contains("잘 부탁해")));
        Assert.Contains("모험가", result.m_chatLabel.text);
        Assert.Equal(string.Empty, result.m_chatInput.value);

        result.m_chatInput.value = "한 번 더";
        m_host.Call("UIGameResult", "OnSubmitHeroChat");
        // A second line in the same game is turned away with a notice and never reaches the chat
        // label.
        Assert.True(m_host.WaitUntil(() => m_host.Screen().Contains("한판에 한마디씩만 남기실 수 있어요")));
        Assert.DoesNotContain("한 번 더", result.m_chatLabel.text);
        NoErrors();
    }

    [Fact]
    public void LostStageShowsTheLosePanelPaysNothingAndKeepsChatShut()
    {
        StartGame();
        long coin = Client.m_playerInfo.m_coin;
        EndStage();

        Assert.True(UIGameMain.Instance.m_losePanel.gameObject.activeSelf);
        Assert.False(UIGameMain.Instance.m_winPanel.gameObject.activeSelf);
        Assert.Equal(0, Client.m_dungeons.GetInfo(1014).m_clear_level);
        Assert.Equal(coin, Account().m_playerInfo.m_coin);

        // Without a score, chat is refused at once, with no wait needed.
        m_host.Call("UIGameResult", "OnSubmitHeroChat");
        Assert.Contains("점수가 있어야 채팅이 가능해요", m_host.Screen());

        m_host.Call("UIGameLose", "OnClickExitButton");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Lobby"));
        m_host.Wait(0.5f);
        Assert.True(LobbyMain.Instance.m_dungeonListPanel.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void WinPanelLeadsBackToTheDeckAndTheResultToTheLobby()
    {
        Actor hero = StartGame();
        LastHit(hero, 5);
        EndStage();

        m_host.Call("UIGameWin", "OnClickedReplayButton");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Lobby"));
        m_host.Wait(0.5f);
        Assert.True(LobbyMain.Instance.m_heroDeckPanel.gameObject.activeSelf);
        m_host.Call("UILobbyHero", "OnClickBackButton");
        Assert.True(LobbyMain.Instance.m_dungeonListPanel.gameObject.activeSelf);
        // StartGame pages right (1014 − 1000) / 6 = 2 times, so two clicks bring back the page
        // holding icon 1014; after one clear its first star is lit and its second is not.
        m_host.Call("UILobbyDungeonNormal", "OnClickDungeonRightButton");
        m_host.Call("UILobbyDungeonNormal", "OnClickDungeonRightButton");
        UILobbyDungeonIcon icon = GameHost.FindActive("DungeonIcon1014").GetComponent<UILobbyDungeonIcon>();
        Assert.True(icon.m_starGrid.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(icon.m_starGrid.transform.GetChild(1).gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void EveryFifthRetryGoesThroughTheAdWhichHasNoneAndTheRetriedGameIsJudged()
    {
        StartGame();
        EndStage();
        // With the play count at 5, the retry goes through the ad path: no loading indicator
        // shows, the game still starts and the count becomes 6.
        SceneManager.Instance.m_gamePlayCount = 5;

        m_host.Call("UIGameResult", "OnClickRetryButton");
        Assert.Null(GameHost.FindActive("LoadingIndicator(Clone)"));
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Game" && ActorManager.Instance.GetControlActor() != null));
        Assert.Equal(6, SceneManager.Instance.m_gamePlayCount);

        EndStage();
        Assert.True(UIGameMain.Instance.m_losePanel.gameObject.activeSelf);
        m_host.Call("UIGameResult", "OnClickRetryButton");
        // The retried game is judged as usual, and a second retry takes the count to 7.
        Assert.True(m_host.WaitUntil(() => SceneManager.Instance.m_gamePlayCount == 7));
        NoErrors();
    }

    [Fact]
    public void ChangedGameDataIsReportedAsAHackAndShutsTheGame()
    {
        StartGame();
        // The catalogue is the shared singleton, so the change to item 1002 is seen by the running
        // game, which reports a hack, loses the game, blocks the account and quits on OK.
        GameItemData item = ServerData.Instance.m_gameItemsData.GetData(1002);
        item.m_phy_att = 999;
        try
        {
            Assert.True(m_host.WaitUntil(() => Object.FindObjectOfType<UIMessageBox>() != null, 5));
            Assert.Equal("find hack. shutdown game.", Object.FindObjectOfType<UIMessageBox>().m_messageLabel.text);
            Assert.Equal(GameManager.State.Lose, GameManager.Instance.m_state);
            Assert.True(m_host.WaitUntil(() => Account().m_blocked, 5));

            Object.FindObjectOfType<UIMessageBox>().OnClickOKButton();
            Assert.True(Application.isQuitting);
        }
        finally
        {
            // Writing 25 back keeps the 999 out of every later test, since they all read the same
            // singleton.
            item.m_phy_att = 25;
        }
    }
}
