/*
 * Covers login and the lobby. The tests either run Start from the title with a device id and wait
 * on scene and object state, or begin already logged in through StartInLobby. The device ids
 * "stranger" and "blocked" lead to the login refusals, which are checked through the text in
 * UIMessageBox. Application.isQuitting and Application.lastOpenedURL record the quit and open-URL
 * requests that the buttons make, so a test can assert them without leaving the process.
 */
using GameServer;
using UnityEngine;
using Xunit;

public class LobbyTests : HostTest
{
    [Fact]
    public void StartLogsInAndTheLobbyShowsTheUsersData()
    {
        Start();
        // The loading indicator must show up before the lobby scene is reached.
        Assert.True(m_host.WaitUntil(() => GameHost.FindActive("LoadingIndicator(Clone)") != null), "no loading indicator");
        Assert.True(m_host.WaitUntil(() => PlayerLoop.LoadedScene == "Lobby" && LobbyMain.Instance != null));
        // Gives the lobby half a second to fill its labels before they are read.
        m_host.Wait(0.5f);

        Assert.Equal("모험가", Text("NickNameLabel"));
        Assert.Equal(50000, Client.m_playerInfo.m_coin);
        Assert.Equal(3, Client.m_heros.m_heroList.Count);
        Assert.NotNull(Client.m_dungeons.GetInfo(1000));
        // The user index the login client received has been copied onto NetworkManager.
        Assert.Equal(NetworkManager.Instance.m_loginNetClient.m_userIndex, NetworkManager.Instance.m_userIndex);
        Assert.Contains("오늘의 공지", m_host.Screen());
        Assert.Contains("운영자 공지", m_host.Screen());
        NoErrors();
    }

    [Fact]
    public void UnknownDeviceIsRefusedWithItsMessage()
    {
        Start("stranger");
        Assert.True(m_host.WaitUntil(() => Object.FindObjectOfType<UIMessageBox>() != null));

        Assert.Equal("정상적이지 않은 아이디입니다.", Object.FindObjectOfType<UIMessageBox>().m_messageLabel.text);
        Assert.Equal(LoginNetClient.State.ERROR, NetworkManager.Instance.m_loginNetClient.m_state);
        // Three seconds after the refusal the player is still on the Title scene.
        m_host.Wait(3);
        Assert.Equal("Title", PlayerLoop.LoadedScene);
    }

    [Fact]
    public void BlockedAccountIsRefusedAndItsOKQuits()
    {
        Start("blocked");
        Assert.True(m_host.WaitUntil(() => Object.FindObjectOfType<UIMessageBox>() != null));

        UIMessageBox box = Object.FindObjectOfType<UIMessageBox>();
        Assert.Equal("이 계정은 정지되었습니다.", box.m_messageLabel.text);
        box.OnClickOKButton();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void CheckAliveFindsTamperedItemDataAndShutsTheGame()
    {
        StartInLobby();
        Client.RequestCheckAlive();
        m_host.Wait(1);
        Assert.Null(Object.FindObjectOfType<UIMessageBox>());

        GameItemData item = ServerData.Instance.m_gameItemsData.GetData(1001);
        // ServerData.Instance is shared, so changing item 1001's price from 440 gives the next
        // alive check data that no longer matches.
        item.m_price = 1;
        try
        {
            Client.RequestCheckAlive();
            Assert.True(m_host.WaitUntil(() => Object.FindObjectOfType<UIMessageBox>() != null));
            UIMessageBox box = Object.FindObjectOfType<UIMessageBox>();
            Assert.Equal("find hack. shutdown game.", box.m_messageLabel.text);
            Assert.False(Client.IsActive());
            NoErrors();
            box.OnClickOKButton();
            Assert.True(Application.isQuitting);
        }
        finally
        {
            // Restores the price the shop test expects ("440$"); without this, later tests in the
            // same process would see the tampered value.
            item.m_price = 440;
        }
    }

    [Fact]
    public void AdminNoticeGoesToEveryUserAndTipsFadeAway()
    {
        StartInLobby();
        Client.RequestAdminNotice("긴급 공지");
        m_host.Wait(1);
        // The urgent admin notice takes the place of the earlier operator notice and is gone 6 s
        // after it was sent.
        Assert.Contains("AdminNoticeBox(Clone)/m_label: 긴급 공지", m_host.Screen());
        Assert.DoesNotContain("운영자 공지", m_host.Screen());
        m_host.Wait(5);
        Assert.DoesNotContain("긴급 공지", m_host.Screen());

        MsgManager.Instance.ShowTip("준비중입니다.");
        Assert.Contains("TipBox(Clone)/m_label: 준비중입니다.", m_host.Screen());
        // A tip box disappears within 3.5 s.
        m_host.Wait(3.5f);
        Assert.DoesNotContain("준비중입니다.", m_host.Screen());
        NoErrors();
    }

    [Fact]
    public void LobbyPanelsStackAndTheBackButtonsReturn()
    {
        StartInLobby();
        LobbyMain lobby = LobbyMain.Instance;

        m_host.Call("UILobbySideBarPanel", "OnClickInventoryButton");
        Assert.True(lobby.m_inventoryPanel.gameObject.activeSelf);
        Assert.False(lobby.m_mainPanel.activeSelf);
        Assert.Equal(5, lobby.m_inventoryPanel.m_itemGrid.transform.childCount);
        // A second click while the inventory is open must not push another panel state, since a
        // single back press then still returns to the main panel.
        m_host.Call("UILobbySideBarPanel", "OnClickInventoryButton");

        m_host.Call("UILobbyInventory", "OnClickBackButton");
        Assert.False(lobby.m_inventoryPanel.gameObject.activeSelf);
        Assert.True(lobby.m_mainPanel.activeSelf);

        m_host.Call("UILobbySideBarPanel", "OnClickMissionButton");
        Assert.True(lobby.m_missionPanel.activeSelf);
        lobby.PopPanelState();
        Assert.True(lobby.m_mainPanel.activeSelf);
        NoErrors();
    }

    [Fact]
    public void ExitBoxCancelsOpensTheCafeOrQuits()
    {
        StartInLobby();
        LobbyMain lobby = LobbyMain.Instance;

        // Popping from the main panel, which has nothing under it, opens the exit box instead.
        lobby.PopPanelState();
        Assert.True(lobby.m_exitMessageBox.gameObject.activeSelf);
        m_host.Call("UILobbyExitMessageBox", "OnClickCancelButton");
        Assert.False(lobby.m_exitMessageBox.gameObject.activeSelf);

        lobby.PopPanelState();
        // The invite button opens the scene manager's m_cafeAddress and does not quit.
        m_host.Call("UILobbyExitMessageBox", "OnClickInviteButton");
        Assert.Equal(SceneManager.Instance.m_cafeAddress, Application.lastOpenedURL);
        Assert.False(Application.isQuitting);

        lobby.PopPanelState();
        m_host.Call("UILobbyExitMessageBox", "OnClickOKButton");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void SideBarMarksLightForAHeroReadyToGrow()
    {
        StartInLobby("player3");
        UILobbySideBarPanel sideBar = LobbyMain.Instance.m_sideBarPanel;
        Assert.False(sideBar.m_heroPointMark.GetComponent<UISprite>().enabled);

        HeroInfo vayne = Client.m_heros.GetHeroInfo(2);
        // Fills all six equipment slots of hero 2 with items 1 to 6, which makes the hero ready to
        // grow.
        for (byte slot = 0; slot < 6; ++slot) vayne.SetEquip(slot, (ushort)(slot + 1));
        // Turning the side bar off and on again makes it work out its marks anew from the changed
        // hero data.
        sideBar.gameObject.SetActive(false);
        sideBar.gameObject.SetActive(true);

        Assert.True(sideBar.m_heroPointMark.GetComponent<UISprite>().enabled);
        Assert.True(sideBar.m_mainPointMark.GetComponent<UISprite>().enabled);
        Assert.False(sideBar.m_missionPointMark.GetComponent<UISprite>().enabled);
    }
}
