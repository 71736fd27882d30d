/*
 * The hero deck's icon: a hero icon that also shows the hero's six equip slots.
 */
using GameServer;

public class UIHeroIconBig : UIHeroIcon
{
    public UIHeroIconBigEquip[] m_equips;

    public override void SetInfo(HeroData heroData, HeroInfo heroInfo)
    {
        base.SetInfo(heroData, heroInfo);

        if (heroInfo == null)
            return;

        for (int i = 0; i < m_equips.Length; ++i)
        {
            m_equips[i].SetInfo(heroInfo, (byte)i);
        }
    }
}
