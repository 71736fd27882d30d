/*
 * The scene table, which is the only "scene" there is: each scene's root objects with their
 * components, and the few settings a scene holds that the code does not make (which panels start
 * hidden or shown, the dungeon map's icons, what the quick match button opens, the turrets, the
 * mission panel's notice).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register fills PlayerLoop.Scenes with one entry per scene: the names of its root objects with
/// the component types each carries, plus an optional setup action. Find&lt;T&gt;, Place and
/// AddButtonParts serve only those setup methods. The setup methods look up roots by name with
/// GameObject.Find, so they need the scene's roots to exist and be active when they run.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// GameHost loads this name on start, and Register adds the Title scene under this same
    /// constant, so the two cannot drift apart.
    /// </summary>
    public const string m_firstScene = "Title";

    /// <summary>
    /// Roots are kept in the order given; setup may be null, as it is for the Title scene.
    /// </summary>
    static void Add(string scene, Action setup, params KeyValuePair<string, Type[]>[] roots)
    {
        SceneDefinition definition = new SceneDefinition { m_setup = setup };
        definition.m_roots.AddRange(roots);
        PlayerLoop.Scenes[scene] = definition;
    }

    static KeyValuePair<string, Type[]> Root(string name, params Type[] components)
    {
        return new KeyValuePair<string, Type[]>(name, components);
    }

    /// <summary>
    /// Passing true also searches inactive objects, which GameObject.Find does not see; it returns
    /// the first match in root order, or null when no root holds one.
    /// </summary>
    static T Find<T>() where T : Component
    {
        foreach (GameObject root in PlayerLoop.Roots())
            foreach (T component in root.GetComponentsInChildren<T>(true))
                return component;
        return null;
    }

    public static void Register()
    {
        // Title needs no setup; its NetworkManager is what GameHost looks for to watch the
        // clients' connection state.
        Add(m_firstScene, null,
            Root("UI Root", typeof(UIRoot)),
            Root("NetworkManager", typeof(NetworkManager)),
            Root("AdManager", typeof(AdManager), typeof(TNKRetryHandler), typeof(TNKEndingHandler)));

        Add("Lobby", SetUpLobby,
            Root("UI Root", typeof(UIRoot), typeof(LobbyMain)),
            Root("NickNameLabel", typeof(UILabel), typeof(NickNameLabel)),
            Root("ProfilePicture", typeof(UITexture), typeof(ProfilePicture)),
            Root("QuickMatchButton", typeof(QuickMatchButton)));

        Add("GameLoading", SetUpLoading,
            Root("UI Root", typeof(UIRoot)),
            Root("LoadingLabel", typeof(UILabel)));

        Add("Game", SetUpGame,
            Root("UI Root", typeof(UIRoot), typeof(UIGameMain)),
            Root("GameManager", typeof(GameManager)),
            Root("TheaterManager", typeof(TheaterManager)),
            Root("Main Camera", typeof(Camera), typeof(PostProcessManager), typeof(PostEffectBase), typeof(PostEffectScreenFade),
                typeof(PostEffectTwirl), typeof(PostEffectShake), typeof(ThirdPersonCamera), typeof(CameraShake), typeof(EnableCameraDepthInForward)),
            Root("AttackButton", typeof(UIGameAttackButton)),
            Root("BombButton", typeof(BombButton)),
            Root("MoneyUpgradeButton", typeof(MoneyUpgradeButton)),
            Root("MoneyLabel", typeof(UILabel), typeof(MoneyLabel)),
            Root("UnitButton", typeof(UnitButton)),
            Root("UnitChangeButton", typeof(UnitChangeButton)),
            Root("TowerHPProgressBar", typeof(UISlider), typeof(TowerHPProgressBar)),
            Root("Turret", typeof(Actor)),
            Root("EnemyTurret", typeof(Actor)),
            Root("Castle", typeof(Actor)),
            Root("EnemyCastle", typeof(Actor)),
            Root("LizardElder", typeof(Actor), typeof(NavMeshAgent)),
            Root("AncientGolem", typeof(Actor), typeof(NavMeshAgent)));
    }

    /// <summary>
    /// Runs once the GameLoading roots exist; LoadingLabel carries a UILabel as its Root entry
    /// above lists.
    /// </summary>
    static void SetUpLoading()
    {
        GameObject.Find("LoadingLabel").GetComponent<UILabel>().text = "Loading...";
    }

    /// <summary>
    /// Actor.Start sets an actor up from a non-zero m_heroID at its current position, so Place must
    /// run before that Start for the team and position to take effect.
    /// </summary>
    static void Place(string name, ushort heroID, int team, Vector3 position)
    {
        Actor actor = GameObject.Find(name).GetComponent<Actor>();
        actor.m_heroID = heroID;
        actor.m_team = team;
        actor.transform.position = position;
    }

    /// <summary>
    /// A part named Background gets a bare object, Label gets a UILabel, and any other name gets a
    /// UISprite; for UnitButton that is Label (UILabel), Background (none), Foreground (UISprite),
    /// parented in that order.
    /// </summary>
    static void AddButtonParts(string name, params string[] parts)
    {
        Transform button = GameObject.Find(name).transform;
        foreach (string part in parts)
        {
            GameObject child = part == "Background" ? new GameObject(part) : new GameObject(part, part == "Label" ? typeof(UILabel) : typeof(UISprite));
            child.transform.parent = button;
        }
    }

    /// <summary>
    /// Shows the game panel and hides the result window, win panel pieces and description labels so
    /// the match starts with only the playing view.
    /// </summary>
    static void SetUpGame()
    {
        UIGameMain main = GameObject.Find("UI Root").GetComponent<UIGameMain>();
        main.m_gamePanel.gameObject.SetActive(true);
        main.m_resultPanel.m_resultWindow.SetActive(false);
        foreach (UISprite star in main.m_winPanel.m_star)
            star.gameObject.SetActive(false);
        main.m_winPanel.m_backLight.SetActive(false);
        main.m_winPanel.m_innerWindow.SetActive(false);

        GameManager gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.m_mainDescription.SetActive(false);
        // Under the hidden description object, the label is hidden along with it and shown again
        // when that parent is activated.
        gameManager.m_mainDescriptionLabel.transform.parent = gameManager.m_mainDescription.transform;
        gameManager.m_moneyDescriptionLabel.gameObject.SetActive(false);
        gameManager.m_timeOverLabel.gameObject.SetActive(false);

        // Actor.OnDamage looks up a CameraShake and calls Begin when the player's hero is hit;
        // this leaves the component disabled.
        GameObject.Find("Main Camera").GetComponent<CameraShake>().enabled = false;

        AddButtonParts("BombButton", "Background", "Foreground");
        AddButtonParts("MoneyUpgradeButton", "Background", "Foreground");
        AddButtonParts("UnitButton", "Label", "Background", "Foreground");

        // The lane runs from the player's corner (-20, -20) to the other side's (20, 20).
        Place("Turret", 30000, TeamType.TeamOne, new Vector3(-10, 2, -10));
        Place("EnemyTurret", 30000, TeamType.TeamTwo, new Vector3(10, 2, 10));
        // Each castle stands beyond its own turret on the same diagonal, outside the lane's
        // corners.
        Place("Castle", 30001, TeamType.TeamOne, new Vector3(-30, 4, -30));
        Place("EnemyCastle", 30001, TeamType.TeamTwo, new Vector3(30, 4, 30));
        // The jungle monsters wait on either side of the lane.
        Place("LizardElder", 20000, TeamType.Neutral, new Vector3(-5, 2, 25));
        Place("AncientGolem", 20001, TeamType.Neutral, new Vector3(25, 2, -5));
        // The bar's m_castle is the enemy turret's object, not the enemy castle's.
        GameObject.Find("TowerHPProgressBar").GetComponent<TowerHPProgressBar>().m_castle = GameObject.Find("EnemyTurret");
    }

    static void SetUpLobby()
    {
        // The mission panel, which has no missions yet, says so in the device's language.
        GameObject missionNotice = new GameObject("MissionNotice", typeof(UILabel), typeof(UILocalizationLabel));
        missionNotice.GetComponent<UILabel>().text = "준비중입니다.";
        // Find<LobbyMain> is used here because the mission panel may sit under inactive objects
        // that GameObject.Find would miss.
        missionNotice.transform.parent = Find<LobbyMain>().m_missionPanel.transform;

        // Both popups start hidden; the hero detail view is found even when inactive.
        UILobbyHeroDetail heroDetail = Find<UILobbyHeroDetail>();
        heroDetail.m_itemPopup.gameObject.SetActive(false);
        heroDetail.m_heroStarUpgrade.gameObject.SetActive(false);

        // The quick match button sits on the PvP panel and opens the quick match dialog.
        QuickMatchButton quickMatch = GameObject.Find("QuickMatchButton").GetComponent<QuickMatchButton>();
        // Reparenting keeps the button's components, so it now shows and hides with the PvP panel.
        quickMatch.transform.parent = Find<UILobbyPvPMain>().transform;
        quickMatch.m_quickMatchDialog.AddComponent<QuickMatchDialog>();

        // The dungeon maps: three pages of six icons, named after their dungeon, with three stars.
        UILobbyDungeonNormal dungeonList = Find<UILobbyDungeonNormal>();
        // Maps past the third are hidden, then the array is cut to three, so they stay in the
        // scene but drop out of the list.
        for (int map = 3; map < dungeonList.m_mapList.Length; ++map)
            dungeonList.m_mapList[map].SetActive(false);
        Array.Resize(ref dungeonList.m_mapList, 3);

        // Ids 1000 to 1014 make fifteen icons; (id - 1000) / 6 puts 1000 to 1005 on page 0, 1006
        // to 1011 on page 1 and 1012 to 1014 on page 2.
        for (int id = 1000; id <= 1014; ++id)
        {
            GameObject icon = new GameObject("DungeonIcon" + id);
            icon.transform.parent = dungeonList.m_mapList[(id - 1000) / 6].transform;
            // 1 + id % 3 cycles the sprite: 1000 gives stage_type2, 1001 stage_type3, 1002
            // stage_type1.
            icon.AddComponent<UISprite>().spriteName = "stage_type" + (1 + id % 3);
            UILobbyDungeonIcon dungeonIcon = icon.AddComponent<UILobbyDungeonIcon>();
            // Each icon gets three star sprites, Star0 to Star2, under its star grid.
            for (int star = 0; star < 3; ++star)
                new GameObject("Star" + star, typeof(UISprite)).transform.parent = dungeonIcon.m_starGrid.transform;
        }
    }
}
