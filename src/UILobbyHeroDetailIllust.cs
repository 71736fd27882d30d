/*
 * Fills the illustration tab for a hero: the illustration sprite, the name, a fixed subtitle, and
 * one skill icon per entry in m_skillIcon.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroDetailIllust : MonoBehaviour {
    public UISprite m_illust;
    public UISprite m_abilityType;
    public UILabel m_name;
    public UILabel m_subName;
    public UISprite [] m_skillIcon;

    private UISprite m_frame;
    private HeroInfo m_heroInfo;

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    public void SetInfo(HeroInfo heroInfo) {
        m_heroInfo = heroInfo;

        m_frame = GetComponent<UISprite>();
        m_illust.spriteName = string.Format("hero_illust_{0}", m_heroInfo.m_heroData.m_hero_id);
        m_name.text = m_heroInfo.m_heroData.m_name;
        m_subName.text = "공주병도 아닌 여왕병";

        // Sprite names join the hero ID and the slot index, so hero 12 in slot 1 gives s121.
        for (int i = 0; i < m_skillIcon.Length; ++i) {
            m_skillIcon[i].spriteName = string.Format("s{0}{1}", m_heroInfo.m_heroData.m_hero_id, i);
        }
    }
}
