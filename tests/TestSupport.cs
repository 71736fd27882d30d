using System;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts every test on an empty engine, and runs frames of it.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        // Whatever connects goes to this machine, never to the addresses the code names.
        VallaDor.NetClient.m_connectAddress = System.Net.IPAddress.Loopback;
        PlayerLoop.Reset();
        UnityEngine.Random.InitState(1);
    }

    public virtual void Dispose()
    {
        PlayerLoop.Reset();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; ++i) PlayerLoop.Frame();
    }

    protected static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / PlayerLoop.StepSeconds));
    }

    protected static void NoErrors()
    {
        Assert.Equal(string.Empty, string.Join("\n", PlayerLoop.Errors));
    }
}

/// <summary>Runs the game as the host does, against the server stand-ins, as one device.</summary>
public abstract class HostTest : IDisposable
{
    protected GameHost m_host;

    protected GameNetClient Client { get { return NetworkManager.Instance.m_gameNetClient; } }

    protected void Start(string deviceID = "player1")
    {
        m_host = new GameHost(deviceID);
        UnityEngine.Random.InitState(1);
    }

    /// <summary>Starts the game and waits for the lobby.</summary>
    protected void StartInLobby(string deviceID = "player1")
    {
        Start(deviceID);
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Lobby" && LobbyMain.Instance != null), "no lobby");
        m_host.Wait(0.5f);
    }

    /// <summary>
    /// From the lobby: the dungeon (1014 has no opening cutscene; it is opened for the user first),
    /// the hero of that deck icon, start; waits for the hero.
    /// </summary>
    protected Actor StartGame(int heroIcon = 2, string deviceID = "player1", ushort dungeonID = 1014)
    {
        Start(deviceID);
        m_host.m_accounts.m_byDevice[deviceID].m_dungeons.OpenDungeon(dungeonID);
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Lobby" && LobbyMain.Instance != null), "no lobby");
        m_host.Wait(0.5f);

        m_host.Call("LobbyMain", "ShowDungeonList");
        for (int page = 0; page < (dungeonID - 1000) / 6; ++page)
            m_host.Call("UILobbyDungeonNormal", "OnClickDungeonRightButton");
        m_host.Click("DungeonIcon" + dungeonID);
        m_host.Call("UILobbuDungeonDetail", "OnClickHeroDeck");
        m_host.Click("HeroIconBig(Clone)#" + heroIcon);
        m_host.Call("UILobbyHeroDetail", "OnClickBackButton");
        m_host.Call("UILobbyHero", "OnClickStartButton");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "GameLoading"), "no loading scene");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Game" && ActorManager.Instance.GetControlActor() != null), "no game");
        m_host.Frame();
        return ActorManager.Instance.GetControlActor();
    }

    /// <summary>Clicks on each cutscene line as it shows, until the condition holds.</summary>
    protected void ClickThroughCutscenes(Func<bool> until)
    {
        Assert.True(m_host.WaitUntil(() =>
        {
            GameObject window = GameHost.FindActive("m_talkWindow") ?? GameHost.FindActive("m_narration");
            if (window != null) window.SendMessage("OnClick");
            return until();
        }, 300), "the cutscene did not end");
    }

    /// <summary>Leaves the stage through the pause panel and waits for its result.</summary>
    protected void EndStage()
    {
        m_host.Call("UIGame", "OnClickPauseButton");
        m_host.Call("UIGamePause", "OnClickExitButton");
        ClickThroughCutscenes(() => UIGameMain.Instance.m_resultPanel.m_resultWindow.activeInHierarchy);
    }

    /// <summary>An enemy minion beside the player's hero, with the hp given.</summary>
    protected static Actor EnemyMinionBeside(Actor hero, float hp, float distance = 2f)
    {
        ActorManager.Instance.SpwanMonster(TeamType.TeamTwo, 10010, hero.GetPosition() + new Vector3(distance, 0, 0));
        Actor minion = ActorManager.Instance.GetActorList().Last.Value;
        minion.OnDamage(null, 0, 0, minion.m_max_hp - hp);
        return minion;
    }

    protected string Text(string objectName)
    {
        UILabel label = GameHost.FindActive(objectName).GetComponent<UILabel>();
        return label.text;
    }

    protected static void NoErrors()
    {
        Assert.Equal(string.Empty, string.Join("\n", PlayerLoop.Errors));
    }

    public virtual void Dispose()
    {
        if (m_host != null) m_host.Dispose();
    }
}
