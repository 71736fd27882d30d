/*
 * Upgrade button that on Start hides its Background child, fills its Foreground sprite and calls
 * Refresh. Each frame it compares the time since the hero's last money upgrade with the upgrade's
 * cooldown, showing partial fill while cooling and full fill otherwise. A click buys the next money
 * level and shows the new level and price.
 */
using UnityEngine;

public class MoneyUpgradeButton : MonoBehaviour
{
	public GameObject m_levelLabel;
	public GameObject m_priceLabel;
	private UISprite m_foregroundSprite;
	private GameObject m_background;

	void Start()
	{
		Transform trans = this.gameObject.transform.FindChild("Background");
		if (trans != null)
		{
			m_background = trans.gameObject;
			m_background.SetActive(false);
		}

		trans = this.gameObject.transform.FindChild("Foreground");
		if (trans != null)
		{
			m_foregroundSprite = trans.gameObject.GetComponent<UISprite>();
			m_foregroundSprite.fillAmount = 1f;
		}

		Refresh();
	}

	void Update()
	{
		BattleServer.GamePlayerInfo playerInfo = ActorManager.Instance.GetControlActor().m_gamePlayerInfo;
		float assignedTime = playerInfo.m_lastUpgradeMoneyTime;

		float gap = Time.time - assignedTime;

		float coolTime = playerInfo.GetUpgradeMoneyCoolTime();

		if (gap < coolTime)
		{
			if (m_foregroundSprite != null)
			{
				// The fill is the fraction of the cooldown elapsed, for example 1.5 s into 3 s
				// gives 0.5.
				m_foregroundSprite.fillAmount = gap / coolTime;
			}
		}
		else
		{
			m_foregroundSprite.fillAmount = 1f;
			if (m_background.activeInHierarchy)
			{
				m_background.SetActive(false);
			}
		}
	}

	public void Refresh()
	{
		UILabel level = m_levelLabel.GetComponent<UILabel>();
		UILabel price = m_priceLabel.GetComponent<UILabel>();
		BattleServer.GamePlayerInfo playerInfo = ActorManager.Instance.GetControlActor().m_gamePlayerInfo;
		level.text = playerInfo.m_moneyLevel.ToString();
		price.text = "$" + playerInfo.GetUpgradeMoneyLevelPrice();
	}

	void OnClick()
	{
		if (ActorManager.Instance.GetControlActor().m_gamePlayerInfo.UpgradeMoneyLevel(Time.time))
		{
			m_background.SetActive(true);
			Refresh();
		}
	}
}
