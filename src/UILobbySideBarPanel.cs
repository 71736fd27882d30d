/*
 * Wires the side-bar buttons to lobby screens and gives each notification mark a callback that
 * says whether it should light, reading hero, item and mission state from the network client. The
 * main mark lights whenever the hero check or the mission check does, and both mission marks share
 * one check.
 */
using System.Collections.Generic;
using GameServer;
using UnityEngine;

public class UILobbySideBarPanel : MonoBehaviour
{
    public UIPanel m_menuPanel;
    public UIPointMark m_mainPointMark;
    public UIPointMark m_heroPointMark;
    public UIPointMark m_missionPointMark;
    public UIPointMark m_outMissionPointMark;	// 외곽지원 미션 칸..

    void Awake()
    {
        // Each delegate is assigned once here; a mark left unset in the inspector throws a
        // NullReferenceException at this point.
        m_mainPointMark.m_toggleDelegate = this.ToggleMainPointMark;
        m_heroPointMark.m_toggleDelegate = this.ToggleHeroPointMark;
        m_missionPointMark.m_toggleDelegate = this.ToggleMissionPointMark;
        m_outMissionPointMark.m_toggleDelegate = this.ToggleMissionPointMark;
    }

    void Update()
    {
    }

    void Refresh()
    {
    }

    public void OnClickSideBarButton()
    {
        // Flips visibility, but activeInHierarchy is also false when a parent is inactive, so the
        // menu would then be switched on.
        m_menuPanel.gameObject.SetActive(!m_menuPanel.gameObject.activeInHierarchy);
    }

    public void OnClickInventoryButton()
    {
        LobbyMain.Instance.ShowInventory();
        m_menuPanel.gameObject.SetActive(false);
    }

    public void OnClickHeroButton()
    {
        MsgManager.Instance.ShowTip("준비중입니다.");
    }

    public void OnClickMissionButton()
    {
        LobbyMain.Instance.ShowMission();
        m_menuPanel.gameObject.SetActive(false);
    }

    bool ToggleMainPointMark()
    {
        // Short-circuits, so the mission check runs only when no hero needs attention.
        if(ToggleHeroPointMark()) return true;
        if(ToggleMissionPointMark()) return true;
        
        return false;
    }

    bool ToggleHeroPointMark()
    {
        List<HeroInfo> herolist = NetworkManager.Instance.m_gameNetClient.m_heros.GetHeroList();
        // Returns at the first hero that can be upgraded or has equipment to put on; an empty list
        // gives false.
        foreach (var hero in herolist)
        {
            if(hero.IsPossibleUpgrade()) return true;

            if(hero.IsExistEquipItem(NetworkManager.Instance.m_gameNetClient.m_items)) return true;
        }

        return false;
    }

    bool ToggleMissionPointMark()
    {
        // The outside-support mission mark uses this same callback, so both mission marks always
        // light together.
        return NetworkManager.Instance.m_gameNetClient.m_missions.ExistComplete();
    }
}
