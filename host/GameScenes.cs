/*
 * The scene table, which is the only "scene" there is: each scene's root objects with their
 * components, and the few settings a scene holds that the code does not make (which panels start
 * hidden or shown, the dungeon map's icons, what the quick match button opens).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameScenes
{
    public const string m_firstScene = "Title";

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

    static T Find<T>() where T : Component
    {
        foreach (GameObject root in PlayerLoop.Roots())
            foreach (T component in root.GetComponentsInChildren<T>(true))
                return component;
        return null;
    }

    public static void Register()
    {
        Add(m_firstScene, null,
            Root("UI Root", typeof(UIRoot)),
            Root("NetworkManager", typeof(NetworkManager)),
            Root("AdManager", typeof(AdManager), typeof(TNKRetryHandler), typeof(TNKEndingHandler)));

        Add("Lobby", SetUpLobby,
            Root("UI Root", typeof(UIRoot), typeof(LobbyMain)),
            Root("NickNameLabel", typeof(UILabel), typeof(NickNameLabel)),
            Root("MoneyLabel", typeof(UILabel), typeof(MoneyLabel)),
            Root("ProfilePicture", typeof(UITexture), typeof(ProfilePicture)));

        Add("GameLoading", null,
            Root("UI Root", typeof(UIRoot)));
    }

    static void SetUpLobby()
    {
        UILobbyHeroDetail heroDetail = Find<UILobbyHeroDetail>();
        heroDetail.m_itemPopup.gameObject.SetActive(false);
        heroDetail.m_heroStarUpgrade.gameObject.SetActive(false);

        // The dungeon maps: three pages of six icons, named after their dungeon, with three stars.
        UILobbyDungeonNormal dungeonList = Find<UILobbyDungeonNormal>();
        for (int map = 3; map < dungeonList.m_mapList.Length; ++map)
            dungeonList.m_mapList[map].SetActive(false);
        Array.Resize(ref dungeonList.m_mapList, 3);

        for (int id = 1000; id <= 1014; ++id)
        {
            GameObject icon = new GameObject("DungeonIcon" + id);
            icon.transform.parent = dungeonList.m_mapList[(id - 1000) / 6].transform;
            icon.AddComponent<UISprite>().spriteName = "stage_type" + (1 + id % 3);
            UILobbyDungeonIcon dungeonIcon = icon.AddComponent<UILobbyDungeonIcon>();
            for (int star = 0; star < 3; ++star)
                new GameObject("Star" + star, typeof(UISprite)).transform.parent = dungeonIcon.m_starGrid.transform;
        }
    }
}
