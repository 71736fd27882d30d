/*
 * Plays a star-upgrade presentation while the main UI root is hidden. It spawns a particle effect
 * and shows the GetResourceName(-1) hero model for three seconds, then the GetResourceName(0)
 * model for another three. It then restores the UI root and deactivates itself. SetInfo must come
 * before enabling, because the coroutine reads m_heroInfo straight away.
 */
using UnityEngine;
using System.Collections;
using EveCommon;

using VallaDor;
using GameServer;

public class UIHeroStarUpgrade : MonoBehaviour {
    public HeroInfo m_heroInfo { get; protected set; }
    public UIRoot m_UIRoot;

    private GameObject m_previewHero;

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    public void SetInfo(HeroInfo heroInfo) {
        m_heroInfo = heroInfo;
    }

    void OnEnable() {
        StartCoroutine(EnableRoutine());
    }

    IEnumerator EnableRoutine() {
        m_UIRoot.gameObject.SetActive(false);

        Object.Instantiate(Resources.Load("Particle/UI/HeroStarUpgrade"));

        // Removes any model left from an earlier run before loading the first one; a missing
        // prefab just leaves no model on screen.
        if (m_previewHero != null) {
            Object.DestroyObject(m_previewHero);
            m_previewHero = null;
        }

        Object prefab = Resources.Load(string.Format("LobbyHero/{0}", m_heroInfo.GetResourceName(-1)));
        if (prefab != null) {
            m_previewHero = Object.Instantiate(prefab) as GameObject;
        }

        yield return new WaitForSeconds(3);

        if (m_previewHero != null) {
            Object.DestroyObject(m_previewHero);
            m_previewHero = null;
        }

        prefab = Resources.Load(string.Format("LobbyHero/{0}", m_heroInfo.GetResourceName(0)));
        if (prefab != null) {
            m_previewHero = Object.Instantiate(prefab) as GameObject;
        }

        yield return new WaitForSeconds(3);

        m_UIRoot.gameObject.SetActive(true);

        // Deactivating itself ends the sequence and runs OnDisable, which destroys the second
        // model.
        gameObject.SetActive(false);
    }

    void OnDisable() {
        if (m_previewHero != null) {
            Object.DestroyObject(m_previewHero);
            m_previewHero = null;
        }
    }
}
