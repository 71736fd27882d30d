using UnityEngine;
using Xunit;

public class UiTests : EngineTest
{
    static void UIScene(string name, params System.Type[] types)
    {
        SceneDefinition scene = new SceneDefinition();
        scene.m_roots.Add(new System.Collections.Generic.KeyValuePair<string, System.Type[]>("UI Root", types));
        PlayerLoop.Scenes[name] = scene;
    }

    [Fact]
    public void MessageBoxesShowInTurnAndCallTheClickedButtonsDelegate()
    {
        UIScene("Title", typeof(UIRoot));
        PlayerLoop.LoadSceneNow("Title");
        Frames(1);

        string clicked = null;
        MsgManager.Instance.ShowMessageBox("first", true, () => clicked = "ok", () => clicked = "cancel");
        MsgManager.Instance.ShowMessageBox("second");
        // Both boxes share one UIMessageBox, and the second waits until the first is answered.
        UIMessageBox box = Object.FindObjectOfType<UIMessageBox>();
        Assert.Equal("first", box.m_messageLabel.text);
        // The first box asked for a cancel button; the second used the default and shows none.
        Assert.True(box.m_cancelButton.activeSelf);

        box.OnClickCancelButton();
        Assert.Equal("cancel", clicked);
        Assert.Equal("second", box.m_messageLabel.text);
        Assert.False(box.m_cancelButton.activeSelf);

        box.OnClickOKButton();
        Assert.False(box.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void SceneChangeKeepsOnlyWhatIsMarkedToStay()
    {
        UIScene("Game", typeof(UIRoot));
        UIScene("Lobby", typeof(UIRoot));
        PlayerLoop.LoadSceneNow("Game");
        NetworkManager network = NetworkManager.Instance;
        GameObject gameRoot = GameObject.Find("UI Root");

        SceneManager.Instance.ChangeScene(SceneManager.SceneType.Lobby, SceneManager.LobbyType.PvP);
        // The change is deferred, so the old root stays until a frame runs.
        Assert.True(gameRoot != null);
        Frames(1);

        Assert.Equal("Lobby", PlayerLoop.LoadedScene);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the old
        // root was removed while the network manager carried over.
        Assert.True(gameRoot == null);
        Assert.True(GameObject.Find("UI Root") != null);
        Assert.Same(network, NetworkManager.Instance);
        Assert.Equal(SceneManager.LobbyType.PvP, SceneManager.Instance.m_lobbyType);
    }

    [Fact]
    public void LocalizedTextFollowsTheDeviceLanguage()
    {
        Application.systemLanguage = SystemLanguage.English;
        try
        {
            Assert.Equal("Last wave!", LocalizationManager.Instance.GetText("마지막 웨이브!"));
            Assert.Equal("Coming soon.", LocalizationManager.Instance.GetText("준비중입니다."));
            // A line with no translation comes back as given.
            Assert.Equal("없는 문장", LocalizationManager.Instance.GetText("없는 문장"));
        }
        finally
        {
            // The language is shared engine state, so it is reset even if an assertion fails.
            Application.systemLanguage = SystemLanguage.Korean;
        }
        Assert.Equal("마지막 웨이브!", LocalizationManager.Instance.GetText("마지막 웨이브!"));
    }
}
