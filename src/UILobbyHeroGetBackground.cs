/*
 * Background for the hero-acquisition screen. On enable it spawns a particle effect, waits three
 * seconds, then loads the hero's model and plays its win animation from the start. OnDisable
 * destroys both the model and the particle.
 */
using UnityEngine;
using System.Collections;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroGetBackground : MonoBehaviour {
    public HeroInfo m_heroInfo { get; protected set; }
    private GameObject m_previewHero;
    private GameObject m_particle;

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
        m_particle = Object.Instantiate(Resources.Load("Particle/UI/HeroGet")) as GameObject;

        // Deactivating during this wait stops the coroutine, so no model is created.
        yield return new WaitForSeconds(3);

        if (m_previewHero != null) {
            GameObject.DestroyObject(m_previewHero);
            m_previewHero = null;
        }

        Object prefab = Resources.Load(string.Format("LobbyHero/{0}", m_heroInfo.GetResourceName(0)));
        if (prefab != null) {
            m_previewHero = Object.Instantiate(prefab) as GameObject;

            Animator animator = m_previewHero.GetComponent<Animator>();
            // Layer -1 with normalized time 0 starts the win state from its beginning.
            animator.Play("win", -1, 0);
        }
    }

    void OnDisable() {
        if (m_previewHero != null) {
            GameObject.DestroyObject(m_previewHero);
            m_previewHero = null;
        }

        if (m_particle != null) {
            GameObject.DestroyObject(m_particle);
            m_particle = null;
        }
    }
}
