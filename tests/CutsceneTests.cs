/*
 * Plays dungeon cutscenes through the hosted game: StartGame picks the dungeon and account,
 * TalkLine reads the active talk window, and clicks, calls and waits on m_host or
 * ClickThroughCutscenes move the scenes on before narration text, panels, background music and
 * camera effects are checked.
 */
using UnityEngine;
using Xunit;

public class CutsceneTests : HostTest
{
    /// <summary>
    /// Gives null when no talk window is active, which the tests read as the talk having closed.
    /// </summary>
    string TalkLine()
    {
        GameObject window = GameHost.FindActive("m_talkWindow");
        return window == null ? null : window.GetComponent<TheaterTalkWindowBehaviour>().m_textLabel.text;
    }

    [Fact]
    public void DungeonsOpeningTalkShowsItsLinesInTurnAndCloses()
    {
        StartGame(2, "player1", 1002);
        Assert.StartsWith("[AAFFAA]미션[-] 완료를 하여", TalkLine());
        // Hero1(Clone) stands in the scene only while the opening talk runs.
        Assert.NotNull(GameHost.FindActive("Hero1(Clone)"));

        m_host.Click("m_talkWindow");
        Assert.StartsWith("던전 공략이 끝나면", TalkLine());
        m_host.Click("m_talkWindow");
        // Half a second after the last click the window is gone, the hero model removed and the
        // game in Battle.
        m_host.Wait(0.5f);
        Assert.Null(TalkLine());

        Assert.Null(GameHost.FindActive("Hero1(Clone)"));
        Assert.Equal(GameManager.State.Battle, GameManager.Instance.m_state);
        NoErrors();
    }

    [Fact]
    public void DungeonWithoutAnOpeningGoesStraightOnAndItsClearCutscenePlaysBeforeTheResult()
    {
        StartGame();
        Assert.Null(TalkLine());

        // Leaving through the pause menu ends the dungeon; its clear talk comes up while the
        // result panel stays hidden until the cutscenes are clicked through.
        m_host.Call("UIGame", "OnClickPauseButton");
        m_host.Call("UIGamePause", "OnClickExitButton");
        Assert.True(m_host.WaitUntil(() => TalkLine() != null));
        Assert.Equal("크윽... 이..렇게 강하다니..", TalkLine());
        Assert.False(UIGameMain.Instance.m_resultPanel.gameObject.activeSelf);

        ClickThroughCutscenes(() => UIGameMain.Instance.m_resultPanel.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void OpeningCutscenesPlayInTurnWithNarrationMusicAndCameraEffects()
    {
        StartGame(2, "player1", 1001);
        Assert.True(m_host.WaitUntil(() => GameHost.FindActive("m_narration") != null));
        Assert.Equal("Project T\r\n\r\nNimbleforge presents", GameHost.FindActive("m_narration").GetComponent<TheaterNarrationBehaviour>().m_textLabel.text);
        Assert.False(UIGameMain.Instance.m_gamePanel.gameObject.activeSelf);

        ClickThroughCutscenes(() => TalkLine() == "거기 누구냐?!");
        Assert.True(UIGameMain.Instance.m_gamePanel.gameObject.activeSelf);
        Assert.Equal("bgm_battle_crusade", SoundManager.Instance.m_bgmName);
        // The shake turns on with this talk and is off again 1.1 seconds later.
        Assert.True(GameObject.Find("Main Camera").GetComponent<PostEffectShake>().enabled);
        m_host.Wait(1.1f);
        Assert.False(GameObject.Find("Main Camera").GetComponent<PostEffectShake>().enabled);

        // The twirl effect turns on and then off, after which the music is back to bgm_battle.
        ClickThroughCutscenes(() => GameObject.Find("Main Camera").GetComponent<PostEffectTwirl>().enabled);
        ClickThroughCutscenes(() => GameObject.Find("Main Camera").GetComponent<PostEffectTwirl>().enabled == false);
        Assert.Equal("bgm_battle", SoundManager.Instance.m_bgmName);
        NoErrors();
    }

    [Fact]
    public void TheBeginnersPrologueTellsItsStoryOverABlackScreen()
    {
        StartGame(1, "player4", 1000);
        Assert.True(m_host.WaitUntil(() => GameHost.FindActive("m_narration") != null));
        Assert.Equal("nimbleforge presents", GameHost.FindActive("m_narration").GetComponent<TheaterNarrationBehaviour>().m_textLabel.text);
        // The screen fade is on during the narration and off once the talk starts.
        Assert.True(GameObject.Find("Main Camera").GetComponent<PostEffectScreenFade>().enabled);
        Assert.False(UIGameMain.Instance.m_gamePanel.gameObject.activeSelf);

        ClickThroughCutscenes(() => TalkLine() != null);
        Assert.StartsWith("(머리에 흐르는 피를 닦으며)", TalkLine());
        Assert.False(GameObject.Find("Main Camera").GetComponent<PostEffectScreenFade>().enabled);

        // Played through, the prologue opens the next dungeon, whatever the score.
        ClickThroughCutscenes(() => TalkLine() == null);
        // The controlled hero is killed outright with 10000 of the uncut amount, yet the win panel
        // still comes.
        ActorManager.Instance.GetControlActor().OnDamage(null, 0, 0, 10000);
        ClickThroughCutscenes(() => UIGameMain.Instance.m_winPanel.gameObject.activeSelf);
        Assert.NotNull(Client.m_dungeons.GetInfo(1001));
        // The server account records clear level 1 for the prologue, while the client gains
        // dungeon 1001.
        Assert.Equal(1, m_host.m_accounts.m_byDevice["player4"].m_dungeons.GetInfo(1000).m_clear_level);
        NoErrors();
    }
}
