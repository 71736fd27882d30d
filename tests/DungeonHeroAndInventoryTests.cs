/*
 * Drives lobby screens through m_host clicks and Calls and checks both sides of each change: what
 * the client holds in Client and its panels, and what the server-side Account of the device holds.
 * Server replies come later, so checks after a request first wait with WaitUntil or Wait. The
 * devices player1, player3 and player4 hold different heroes, coins and items, which decide
 * whether an action is taken or refused.
 */
using System.Linq;
using GameServer;
using StandIn;
using UnityEngine;
using Xunit;

public class DungeonHeroAndInventoryTests : HostTest
{
    /// <summary>
    /// Server-side account of a device, used to confirm that a change reached the server and not
    /// only the client.
    /// </summary>
    Account Account(string device = "player1") { return m_host.m_accounts.m_byDevice[device]; }

    UILobbyHeroDetail OpenHeroDetail(int heroIcon)
    {
        LobbyMain.Instance.ShowHeroDeck();
        // The number after # picks one of the icons by position, not by hero id: for player3,
        // OpenHeroDetail(1) opens hero 2.
        m_host.Click("HeroIconBig(Clone)#" + heroIcon);
        return LobbyMain.Instance.m_heroDetailPanel;
    }

    [Fact]
    public void DungeonListOpensOnlyUnlockedDungeonsAndItsDetailLeadsToTheDeck()
    {
        StartInLobby();
        m_host.Call("LobbyMain", "ShowDungeonList");

        UILobbyDungeonIcon cleared = GameHost.FindActive("DungeonIcon1000").GetComponent<UILobbyDungeonIcon>();
        // Dungeon 1000 has one star of its grid lit, 1001 is open and lit, and 1002 is locked, so
        // a click on it opens no detail.
        Assert.True(cleared.m_starGrid.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(cleared.m_starGrid.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("stage_type3", GameHost.FindActive("DungeonIcon1001").GetComponent<UISprite>().spriteName);
        Assert.True(GameHost.FindActive("DungeonIcon1001").GetComponent<UILobbyDungeonIcon>().m_light.gameObject.activeSelf);
        Assert.Equal("stage_type1_locked", GameHost.FindActive("DungeonIcon1002").GetComponent<UISprite>().spriteName);
        m_host.Click("DungeonIcon1002");
        Assert.False(LobbyMain.Instance.m_dungeonDetailPanel.gameObject.activeSelf);

        m_host.Click("DungeonIcon1001");
        UILobbuDungeonDetail detail = LobbyMain.Instance.m_dungeonDetailPanel;
        Assert.Equal("시련의 평원", detail.m_title.text);
        Assert.Equal("5", detail.m_food.text);
        // Dungeon 1001 costs 5 food and lists three reward items.
        Assert.Equal(3, detail.m_itemGrid.transform.childCount);
        Assert.Equal(1001, Client.m_selectedDungeonInfo.m_dungeonData.m_id);

        m_host.Call("UILobbuDungeonDetail", "OnClickHeroDeck");
        // Opening the deck from a dungeon detail sets the game type to Dungeon; the deck holds
        // three heroes, and Back returns to the detail.
        Assert.Equal(GameManager.GameType.Dungeon, Client.m_currentGameType);
        Assert.Equal(3, LobbyMain.Instance.m_heroDeckPanel.m_heroGrid.transform.childCount);
        Assert.Contains("m_heroGrid/HeroIconBig(Clone)/m_nameLabel: 아리", m_host.Screen());

        m_host.Call("UILobbyHero", "OnClickBackButton");
        Assert.True(detail.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void HeroDetailShowsItsTabsAndBrowsesTheHeroes()
    {
        StartInLobby();
        UILobbyHeroDetail detail = OpenHeroDetail(2);
        Assert.Equal("베인", detail.m_heroNameLabel.text);
        Assert.Same(detail.m_heroInfo, Client.m_selectedHeroInfo);

        // The handler is called by hand after the toggle's value is set; true shows the
        // illustration and false hides it.
        detail.m_illustButton.value = true;
        detail.OnChangeIllustButton(detail.m_illustButton);
        Assert.True(detail.m_heroDetailIllust.gameObject.activeSelf);
        detail.m_illustButton.value = false;
        detail.OnChangeIllustButton(detail.m_illustButton);
        Assert.False(detail.m_heroDetailIllust.gameObject.activeSelf);

        // Right steps from 베인 to 아리 to 알리스타, and Left steps back.
        m_host.Call("UILobbyHeroDetail", "OnClickRightButton");
        Assert.Equal("아리", detail.m_heroNameLabel.text);
        m_host.Call("UILobbyHeroDetail", "OnClickRightButton");
        Assert.Equal("알리스타", detail.m_heroNameLabel.text);
        m_host.Call("UILobbyHeroDetail", "OnClickLeftButton");
        Assert.Equal("아리", detail.m_heroNameLabel.text);
        NoErrors();
    }

    [Fact]
    public void CostumeItemsDressTheHero()
    {
        StartInLobby();
        UILobbyHeroDetail detail = OpenHeroDetail(2);
        UIToggle toggle = detail.m_illustButton;
        toggle.value = true;
        // The illustration toggle, set to true, is passed to the costume handler to open the
        // costume tab, and the 0.1-second wait comes before its item grid is read.
        detail.OnChangeCostumeButton(toggle);
        m_host.Wait(0.1f);

        UICostumeShopItem[] items = detail.m_heroDetailCostume.m_itemGrid.GetComponentsInChildren<UICostumeShopItem>();
        Assert.Equal(new ushort[] { 10200, 10210 }, items.Select(i => i.m_itemID).ToArray());
        // The hero's two costumes are listed with the first selected.
        Assert.True(items[0].GetComponent<UIToggle>().value);

        items[1].SendMessage("OnClick");
        // Choosing item 10210 sets costume 10, and the resource name becomes Hero2_10.
        Assert.Equal(10, detail.m_heroInfo.m_costume);
        Assert.Equal("Hero2_10", detail.m_heroInfo.GetResourceName());
        NoErrors();
    }

    [Fact]
    public void EquippingMovesTheSlotsItemFromTheInventoryToTheHero()
    {
        StartInLobby();
        UILobbyHeroDetail detail = OpenHeroDetail(2);
        Assert.Equal("icon_plus_green", detail.m_equipIcons[0].m_plus.spriteName);
        Assert.False(detail.m_equipIcons[2].m_plus.enabled);

        m_host.Click("m_equipIcons0");
        Assert.True(detail.m_itemPopup.gameObject.activeSelf);
        Assert.Equal("낡은 검", detail.m_itemPopup.m_nameLabel.text);
        Assert.True(detail.m_itemPopup.m_equipButton.isEnabled);

        m_host.Call("UIItemPopup", "OnClickEquipButton");
        // Equipping takes item 1 out of both inventories and into the hero's slot 0 on the server
        // too, and the slot icon shows sprite 1.
        Assert.True(m_host.WaitUntil(() => detail.m_heroInfo.IsEquip(0)));
        Assert.False(detail.m_itemPopup.gameObject.activeSelf);
        Assert.Null(Client.m_items.GetData(1));
        Assert.Equal("1", detail.m_equipIcons[0].m_itemIcon.spriteName);
        Assert.Equal(1, Account().m_heros.GetHeroInfo(2).GetEquip(0).m_itemID);
        Assert.Equal(0u, Account().m_items.GetItemCount(1));

        // Slot 2 takes item 3, which the user does not hold: the popup will not equip it, nor the server.
        m_host.Click("m_equipIcons2");
        Assert.False(detail.m_itemPopup.m_equipButton.isEnabled);
        bool refused = false;
        // The request is sent directly, past the disabled button; the first byte of the reply
        // carries the error code.
        Client.RequestItemEquip(2, 2, packet => refused = (NetErrorDefine)packet.ReadByte() == NetErrorDefine.NotEnoughItem);
        Assert.True(m_host.WaitUntil(() => refused));
        Assert.False(Account().m_heros.GetHeroInfo(2).IsEquip(2));
        NoErrors();
    }

    [Fact]
    public void SkillLevelUpSpendsCoinsAndASkillPointAndIsRefusedWithoutCoins()
    {
        StartInLobby("player4");
        UILobbyHeroDetail detail = OpenHeroDetail(1);

        m_host.Call("UILobbyHeroDetailSkillInfo", "OnClickPlusButton");
        // The level-up spends all of player4's coins and one skill point.
        Assert.True(m_host.WaitUntil(() => Client.m_playerInfo.m_coin == 0));
        // One frame lets the label catch up with the new count of 9.
        m_host.Frame();
        Assert.Equal(9, Client.m_playerInfo.m_skillPoint);
        Assert.Equal("9", detail.m_heroDetailSkill.m_skillPointLabel.text);

        m_host.Call("UILobbyHeroDetailSkillInfo", "OnClickPlusButton");
        Assert.True(m_host.WaitUntil(() => Object.FindObjectOfType<UIMessageBox>() != null));
        Assert.Equal("코인이 부족합니다.", Object.FindObjectOfType<UIMessageBox>().m_messageLabel.text);
        // The refusal leaves the server's entry at 6 * 10 + 0 at 2.
        Assert.Equal(2, Account("player4").m_skillLevels[6 * 10 + 0]);

        // Four and a half minutes after the last point two more have come, and the next is 1:30 off.
        Client.m_playerInfo.SetSkillInfo(7, VallaDor.ServerTime.GetTime() - System.TimeSpan.FromSeconds(269.5));
        // The labels fit one point every 120 seconds: 269.5 seconds give two (at 120 and 240), so
        // 7 + 2 = 9, and the third is 90.5 seconds off, shown as 01:30.
        m_host.Frame();
        Assert.Equal("9", detail.m_heroDetailSkill.m_skillPointLabel.text);
        Assert.Equal("01:30", detail.m_heroDetailSkill.m_skillPointTimeLabel.text);
        NoErrors();
    }

    [Fact]
    public void GrowthNeedsAllSixEquipsAndTakesThemIn()
    {
        StartInLobby("player3");
        UILobbyHeroDetail detail = OpenHeroDetail(1);
        Assert.Equal(2, detail.m_heroInfo.m_heroData.m_hero_id);
        // Asking for growth with no equips leaves the server's grade at 0.
        m_host.Call("UILobbyHeroDetail", "OnClickUpgrade");
        m_host.Wait(1);
        Assert.Equal(0, Account("player3").m_heros.GetHeroInfo(2).m_grade);

        for (int slot = 0; slot < 6; ++slot)
        {
            // Each of the six slots is filled in turn through its popup before growth is asked
            // again.
            m_host.Click("m_equipIcons" + slot);
            m_host.Call("UIItemPopup", "OnClickEquipButton");
            Assert.True(m_host.WaitUntil(() => detail.m_heroInfo.IsEquip((byte)slot)));
        }

        m_host.Call("UILobbyHeroDetail", "OnClickUpgrade");
        Assert.True(m_host.WaitUntil(() => detail.m_heroInfo.m_grade == 1));
        Assert.Equal(1, Account("player3").m_heros.GetHeroInfo(2).m_grade);
        // Growth empties the equip slots, the account no longer holds item 6, and the name gains a
        // +1 tag.
        Assert.False(Account("player3").m_heros.GetHeroInfo(2).IsEquip(0));
        Assert.Null(Account("player3").m_items.GetData(6));
        Assert.False(detail.m_heroInfo.IsEquip(5));
        Assert.Contains("성장 되었습니다", Object.FindObjectOfType<UIMessageBox>().m_messageLabel.text);
        Assert.Equal("베인 [D7AF61]+1", detail.m_heroNameLabel.text);
        NoErrors();
    }

    [Fact]
    public void StarUpgradeSpendsSoulStonesAndCoinsAndIsRefusedWhenTheyFallShort()
    {
        StartInLobby();
        UILobbyHeroDetail detail = OpenHeroDetail(2);

        m_host.Call("UILobbyHeroDetail", "OnClickStarUpgrade");
        // The second star costs 5000 of the 50000 coins and leaves the client no item 3002.
        Assert.True(m_host.WaitUntil(() => detail.m_heroInfo.m_star == 2));
        Assert.Equal(45000, Client.m_playerInfo.m_coin);
        Assert.Null(Client.m_items.GetData(3002));
        Assert.True(detail.m_heroStarUpgrade.gameObject.activeSelf);
        // The star-upgrade panel closes by itself within seven seconds.
        m_host.Wait(7);
        Assert.False(detail.m_heroStarUpgrade.gameObject.activeSelf);

        // Not enough soul stones for the third star: nothing changes.
        m_host.Call("UILobbyHeroDetail", "OnClickStarUpgrade");
        m_host.Wait(1);
        Assert.Equal(2, Account().m_heros.GetHeroInfo(2).m_star);
        Assert.Equal(45000, Account().m_playerInfo.m_coin);
        NoErrors();
    }

    [Fact]
    public void BuyingAHeroShowsItAndASecondBuyIsRefused()
    {
        StartInLobby();
        m_host.Call("LobbyMain", "BuyHero", "3");
        Assert.True(m_host.WaitUntil(() => Client.m_heros.GetHeroInfo(3) != null));
        // Hero 3 costs 11000 coins.
        Assert.Equal(50000 - 11000, Client.m_playerInfo.m_coin);
        Assert.True(LobbyMain.Instance.m_heroGetPanel.gameObject.activeSelf);
        m_host.Wait(6);
        Assert.True(LobbyMain.Instance.m_heroGetPanel.m_window.activeSelf);

        // The hero panel is closed before the second buy.
        LobbyMain.Instance.PopPanelState();
        m_host.Call("LobbyMain", "BuyHero", "3");
        Assert.True(m_host.WaitUntil(() => Object.FindObjectOfType<UIMessageBox>() != null));
        // Buying a hero already owned is refused and costs nothing on the server.
        Assert.Equal("구입할 수 없는 영웅입니다.", Object.FindObjectOfType<UIMessageBox>().m_messageLabel.text);
        Assert.Equal(50000 - 11000, Account().m_playerInfo.m_coin);
        NoErrors();
    }

    [Fact]
    public void InventoryListsTheItemsAndShowsOnesDetail()
    {
        StartInLobby();
        m_host.Call("UILobbySideBarPanel", "OnClickInventoryButton");
        UILobbyInventory inventory = LobbyMain.Instance.m_inventoryPanel;
        // The grid starts with five item icons and no detail open.
        Assert.Equal(5, inventory.m_itemGrid.transform.childCount);
        Assert.False(inventory.m_itemDetailWindow.gameObject.activeSelf);

        m_host.Click("ItemIcon(Clone)#4");
        Assert.True(inventory.m_itemDetailWindow.gameObject.activeSelf);
        Assert.Equal("낡은 검", inventory.m_itemDetailWindow.m_nameLabel.text);
        Assert.Equal("보유 [8080FF]1[-] 개", inventory.m_itemDetailWindow.m_countLabel.text);

        m_host.Call("UILobbyInventory", "OnClickBackButton");
        m_host.Wait(0.1f);
        // Leaving the inventory empties its grid after a short wait.
        Assert.Equal(0, inventory.m_itemGrid.transform.childCount);
        NoErrors();
    }
}
