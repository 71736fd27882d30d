/*
 * Hero acquisition screen: on enable it hides the window, starts the background presentation for
 * m_heroInfo, and shows the window five seconds later; disabling hides both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroGet : MonoBehaviour {
    public GameObject m_window;
    public UILobbyHeroGetBackground m_heroGetBackground;

    /// <summary>
    /// Not serialized, so code must assign it before the object is enabled, because OnEnable passes
    /// it to the background at once.
    /// </summary>
    [System.NonSerialized]
    public HeroInfo m_heroInfo;

    // Use this for initialization
    void Start () {
    }

    void OnEnable() {
        m_window.SetActive(false);

        m_heroGetBackground.SetInfo(m_heroInfo);
        m_heroGetBackground.gameObject.SetActive(true);

        StartCoroutine(EnableRoutine());
    }

    IEnumerator EnableRoutine() {
        yield return new WaitForSeconds(5);

        m_window.SetActive(true);
    }

    void OnDisable() {
        m_window.SetActive(false);

        m_heroGetBackground.gameObject.SetActive(false);
    }
	
    // Update is called once per frame
    void Update () {
    }

    void Refresh() {
    }
}
