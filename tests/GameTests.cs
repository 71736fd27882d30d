/*
 * Drives whole game sessions through the HostTest harness. Each test starts a stage with StartGame
 * and acts through UI handlers named by component and method in m_host.Call or m_host.Click. It
 * then advances simulated time with m_host.Wait and checks actor fields, the text from
 * m_host.Screen and the host's copy of the account. Account and StartIsRefused are shared helpers:
 * the first gives the host-side record to compare with Client's copy, and the second checks that a
 * refused start changes neither scene nor food. Most tests finish with NoErrors.
 */
using System.Linq;
using GameServer;
using StandIn;
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
    /// <summary>
    /// Looks up the account stored under the device key "player1" in the host's account table, so a
    /// test can compare the host's values with Client's copy.
    /// </summary>
    Account Account() { return m_host.m_accounts.m_byDevice["player1"]; }

    [Fact]
    public void StartSpendsFoodAndPlaysTheSelectedHeroAfterTheLoadingScene()
    {
        // The account holds 100 food before a start (see StartIsRefused(100) below), so 95 on both
        // the client and the host means one start cost 5.
        Actor hero = StartGame();
        Assert.Equal(95u, Client.m_playerInfo.m_food);
        Assert.Equal(95u, Account().m_playerInfo.m_food);
        Assert.Equal("Vayne", hero.m_resourceName);
        Assert.Equal(GameManager.GameType.Dungeon, GameManager.Instance.m_gameType);

        // After 1.5 s of simulated time the loading scene is over and the game panel shows the
        // hero's full HP of 359.
        m_host.Wait(1.5f);
        Assert.Contains("m_gamePanel/m_hpLabel: 359/359", m_host.Screen());
        Assert.Equal(2, Object.FindObjectsOfType<MonsterAI>().Length);
        Assert.Contains(Object.FindObjectsOfType<UIHudHP>(), hud => hud.m_targetActor == hero);
        Assert.Contains("롤 막타의 신에 오신 것을 환영합니다.", m_host.Screen());
        Assert.Equal(1, SceneManager.Instance.m_gamePlayCount);
        NoErrors();
    }

    /// <summary>The deck's start leaves the user in the lobby with the food they had.</summary>
    void StartIsRefused(uint food)
    {
        // The 3 s wait gives any scene load time to finish, so a start that was wrongly let
        // through would show up as a scene other than Lobby.
        m_host.Call("UILobbyHero", "OnClickStartButton");
        m_host.Wait(3);
        Assert.Equal("Lobby", PlayerLoop.LoadedScene);
        Assert.Equal(food, Account().m_playerInfo.m_food);
    }

    [Fact]
    public void StartNeedsAHeroAndIsRefusedWithoutFoodAndForAPlayedOnceOnlyDungeon()
    {
        // The first refusal has a dungeon selected but no hero selected.
        StartInLobby();
        LobbyMain.Instance.ShowHeroDeck();
        Client.SetSelectDungeon(Client.m_dungeons.GetInfo(1001));
        StartIsRefused(100);

        // With a hero now selected, 4 food is below the 5 that a start costs, so the start is
        // refused and the food stays at 4.
        Account().m_playerInfo.SetFood(4);
        Client.SetSelectHeroInfo(Client.m_heros.GetHeroInfo(2));
        StartIsRefused(4);

        // Food is back at 100, so this refusal comes only from dungeon 1000, which the test name
        // calls played-once-only.
        Account().m_playerInfo.SetFood(100);
        Client.SetSelectDungeon(Client.m_dungeons.GetInfo(1000));
        StartIsRefused(100);
    }

    [Fact]
    public void AttackButtonsLastHitEarnsMoneyPointsAndACoin()
    {
        Actor hero = StartGame();
        // The second argument is the minion's starting HP, as the skill test's 455 HP check shows;
        // 30 HP lets one attack land the last hit.
        Actor minion = EnemyMinionBeside(hero, 30);

        m_host.Call("UIGame", "OnClickAttackButton");
        m_host.Wait(2);

        Assert.True(minion.IsDeath());
        // A single last hit gives 20 money, 20 game points and a minion count of 1.
        Assert.Equal(20, hero.m_money.value);
        Assert.Equal(20u, hero.m_game_point.value);
        Assert.Equal(1u, hero.m_minion_count.value);
        Assert.NotNull(GameHost.FindActive("Coin(Clone)"));
        Assert.Contains("m_gamePanel/m_moneyLabel: 20$", m_host.Screen());
        NoErrors();
    }

    [Fact]
    public void WavesOfMinionsMarchAndFightEachOther()
    {
        Actor hero = StartGame();
        // After 12 s each team has four minions on the field.
        m_host.Wait(12);
        Assert.Equal(4, ActorManager.Instance.GetTeamActor(TeamType.TeamOne, Actor.ActorType.Minion).Count);
        Assert.Equal(4, ActorManager.Instance.GetTeamActor(TeamType.TeamTwo, Actor.ActorType.Minion).Count);

        m_host.Wait(15);
        Actor blue = ActorManager.Instance.GetTeamActor(TeamType.TeamOne, Actor.ActorType.Minion).First();
        // After 27 s in total, the first TeamOne minion has moved more than 10 units from (-20, 2,
        // -20), which shows that the waves march.
        Assert.True((blue.GetPosition() - new Vector3(-20, 2, -20)).magnitude > 10f);
        // At least one minion below its max HP shows that the minions fight each other.
        Assert.Contains(ActorManager.Instance.GetActorList(), a => a.m_actorType == Actor.ActorType.Minion && a.m_hp.value < a.m_max_hp);
        NoErrors();
    }

    [Fact]
    public void SkillFiresTheHerosMissileWhichStrikesOnTheWayOutAndBack()
    {
        Actor hero = StartGame(3);
        Assert.Equal("Ahri", hero.m_resourceName);
        // Moves the hero to a fixed spot so that the target placed 3 units away lies on a known
        // line for the missile.
        hero.transform.position = new Vector3(-20, 2, 0);
        Actor minion = EnemyMinionBeside(hero, 455, 3f);
        hero.GetHumanSM().SetTarget(minion);

        m_host.Call("UIGame", "OnClickSkillButton", "0");
        m_host.Wait(0.5f);
        Assert.NotNull(Object.FindObjectOfType<AhriSkill0MissileAI>());
        m_host.Wait(2);

        // 455 - 2 * 40 = 375: the missile deals 40 once on the way out and once on the way back.
        // The final argument asks for equality to one decimal place.
        Assert.Equal(455f - 2 * 40f, minion.m_hp.value, 1);
        Assert.Null(Object.FindObjectOfType<AhriSkill0MissileAI>());
        // The mana used falls between 30 and 40; the range leaves room for whatever changes mp
        // during the 2.5 s wait.
        Assert.InRange(hero.m_mp, hero.m_max_mp - 40f, hero.m_max_mp - 30f);
        Assert.False(hero.GetHumanSM().UseSkill(0));
        Assert.False(hero.GetHumanSM().UseSkill(1));
        NoErrors();
    }

    [Fact]
    public void MoneyGrowsToItsCapAndItsUpgradeCostsAndCoolsDown()
    {
        Actor hero = StartGame();
        m_host.Wait(12);
        // After 12 s the income stops at the level-one cap of 300.
        Assert.Equal(300f, hero.m_gamePlayerInfo.m_money);
        Assert.Contains("MoneyLabel: 300/300$", m_host.Screen());

        // The upgrade costs 200 (300 → 100), raises moneyLevel to 2, and the button then shows the
        // next price of 300.
        m_host.Click("MoneyUpgradeButton");
        Assert.Equal(2, hero.m_gamePlayerInfo.m_moneyLevel);
        Assert.Equal(100f, hero.m_gamePlayerInfo.m_money);
        Assert.Contains("MoneyUpgradeButton/m_priceLabel: $300", m_host.Screen());

        // Even after 12 more seconds of income, a second click leaves the level at 2.
        m_host.Wait(12);
        m_host.Click("MoneyUpgradeButton");
        Assert.Equal(2, hero.m_gamePlayerInfo.m_moneyLevel);
        NoErrors();
    }

    [Fact]
    public void ShopSellsItemsForTheHerosMoneyOnly()
    {
        Actor hero = StartGame();
        m_host.Call("UIGame", "OnClickShopButton");
        Assert.Contains("1001 도란의 검 440$", UIGameMain.Instance.m_gameShopPanel.m_itemListLabel.text);

        // The hero starts with less than the 440 the item costs, so the shop refuses and shows its
        // message.
        m_host.Call("UIGameShop", "OnClickBuyButton", "1001");
        Assert.Contains("구입할 수 없습니다.", m_host.Screen());

        hero.m_money.value = 500;
        float attack = hero.m_phy_att;
        // With 500 money, buying item 1001 for 440 leaves 60, adds 7 attack and adds 70 to the
        // base 359 HP.
        m_host.Call("UIGameShop", "OnClickBuyButton", "1001");
        Assert.Equal(60, hero.m_money.value);
        Assert.Equal(attack + 7, hero.m_phy_att);
        Assert.Equal(359 + 70, hero.m_max_hp);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTheClockAndItsExitEndsTheStage()
    {
        StartGame();
        m_host.Call("UIGame", "OnClickPauseButton");
        // The elapsed time must not move during 3 s of pause, and it must move again within 1 s of
        // resuming.
        float elapsed = GameManager.Instance.m_elapsedTime.value;
        m_host.Wait(3);
        Assert.Equal(elapsed, GameManager.Instance.m_elapsedTime.value);

        m_host.Call("UIGamePause", "OnClickResumeButton");
        m_host.Wait(1);
        Assert.True(GameManager.Instance.m_elapsedTime.value > elapsed);

        EndStage();
        // Time.timeScale is back to 1 after the stage ends, and the exit from pause counts as a
        // Win.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameManager.State.Win, GameManager.Instance.m_state);
        NoErrors();
    }

    [Fact]
    public void TurretsShootWhatComesInRangeAndAFallenTurretLeavesAMonster()
    {
        Actor hero = StartGame();
        Actor enemyTurret = GameObject.Find("EnemyTurret").GetComponent<Actor>();
        // The offset is (-3, 0, -3), which puts the hero about 4.24 units from the turret and
        // inside its range.
        hero.transform.position = enemyTurret.GetPosition() + new Vector3(-3, 0, -3);
        m_host.Wait(3);
        Assert.True(hero.m_hp.value < hero.m_max_hp);

        // 20000 in OnDamage's last argument kills the turret outright.
        enemyTurret.OnDamage(hero.gameObject, 0, 0, 20000);
        m_host.Wait(1);
        // The actor list has a Last.Value, so it is a linked list. The newest actor, last in it,
        // is the monster left by the fallen turret, on TeamTwo.
        Actor spawned = ActorManager.Instance.GetActorList().Last.Value;
        Assert.Equal("GoldLizardElder", spawned.m_resourceName);
        Assert.Equal(TeamType.TeamTwo, spawned.m_team);
        // Killing the turret pays the hero 300.
        Assert.Equal(300, hero.m_money.value);
        Assert.Equal(0f, GameObject.Find("TowerHPProgressBar").GetComponent<UISlider>().value);
        NoErrors();
    }

    [Fact]
    public void TheClockEndsTheStage()
    {
        StartGame();
        // Moving the clock to 935 brings the stage close enough to its end that 2 s later the
        // remaining-time notice is on screen. After 4 more seconds the stage has ended as a Win.
        GameManager.Instance.m_elapsedTime.value = 935;
        m_host.Wait(2);
        Assert.Contains("초 남았습니다.", m_host.Screen());
        m_host.Wait(4);
        Assert.Equal(GameManager.State.Win, GameManager.Instance.m_state);
        // Cutscenes are clicked through until the result panel is active.
        ClickThroughCutscenes(() => UIGameMain.Instance.m_resultPanel.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void UnitBombAndCameraRespondToThePlayer()
    {
        Actor hero = StartGame();
        // The unit button shows its cooldown overlay, with Background active and fill below 1, and
        // the overlay clears within 1.2 s.
        m_host.Click("UnitButton");
        Assert.True(GameObject.Find("UnitButton").transform.Find("Background").gameObject.activeSelf);
        Assert.True(GameObject.Find("UnitButton").transform.Find("Foreground").GetComponent<UISprite>().fillAmount < 1f);
        m_host.Wait(1.2f);
        Assert.False(GameObject.Find("UnitButton").transform.Find("Background").gameObject.activeSelf);

        m_host.Click("UnitChangeButton");
        Assert.Equal("P2", GameHost.FindActive("m_UnitGridLabel").GetComponent<UILabel>().text);

        // A second bomb click straight after the first leaves m_lastBombTime unchanged, so the
        // second bomb is not fired.
        m_host.Click("BombButton");
        float bombTime = hero.m_gamePlayerInfo.m_lastBombTime;
        Assert.True(bombTime > 0f);
        m_host.Click("BombButton");
        Assert.Equal(bombTime, hero.m_gamePlayerInfo.m_lastBombTime);

        CameraShake shake = GameObject.Find("Main Camera").GetComponent<CameraShake>();
        Assert.False(shake.enabled);
        // Damage with no attacker turns on the camera shake, and the shake turns itself off within
        // 0.5 s.
        hero.OnDamage(null, 10, 0, 0);
        Assert.True(shake.enabled);
        m_host.Wait(0.5f);
        Assert.False(shake.enabled);
        NoErrors();
    }
}
