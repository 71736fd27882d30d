/*
 * Results hero icon that extends UIHeroIcon with experience and level-up fields.
 */
using UnityEngine;

public class UIHeroIconResult : UIHeroIcon
{
	public UILabel m_expLabel;
	public UISlider m_expSlider;
	public UILabel m_levelUpLabel;

	internal uint m_addExp;

	uint m_prevExp;
	uint m_newExp;
	byte m_prevLevel;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();

		// Moves m_prevExp up by one per frame until it reaches m_newExp, and snaps down if it was
		// above.
		if (m_prevExp < m_newExp)
		{
			m_prevExp += 1;
		}
		else
		{
			m_prevExp = m_newExp;
		}
	}

	public override void Refresh()
	{
		base.Refresh();

	}

	public override void SetInfo(GameServer.HeroData heroData, GameServer.HeroInfo heroInfo)
	{
		base.SetInfo(heroData, heroInfo);


	}
}
