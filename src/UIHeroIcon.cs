/*
 * Shows a hero: portrait, name with its growth grade, and stars. With no HeroInfo it shows the hero
 * kind only, as for a hero not owned yet.
 */
using GameServer;
using UnityEngine;

public class UIHeroIcon : MonoBehaviour
{
    public UISprite m_portrait;
    public UILabel m_nameLabel;
    public UILabel m_starLabel;

    public HeroData m_heroData { get; protected set; }
    public HeroInfo m_heroInfo { get; protected set; }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Refresh()
    {
        SetInfo(m_heroData, m_heroInfo);
    }

    public virtual void SetInfo(HeroData heroData, HeroInfo heroInfo)
    {
        m_heroData = heroData;
        m_heroInfo = heroInfo;

        m_portrait.spriteName = string.Format("hero_{0}", heroData.m_hero_id);

        if (heroInfo == null || heroInfo.m_grade == 0)
        {
            m_nameLabel.text = heroData.m_name;
        }
        else
        {
            m_nameLabel.text = string.Format("{0} [D7AF61]+{1}", heroData.m_name, heroInfo.m_grade);
        }

        m_starLabel.text = heroInfo == null ? string.Empty : new string('★', heroInfo.m_star);
    }
}
