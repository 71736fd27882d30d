/*
 * Writes the controlled hero's battle income as a point/max text ending in a dollar sign to the
 * UILabel, only when it differs from the last text written.
 */
using UnityEngine;

public class MoneyLabel : MonoBehaviour
{
	private string m_prevText;

	// Use this for initialization
	void Start()
	{
		m_prevText = string.Empty;
	}

	// Update is called once per frame
	void Update()
	{
		Actor actor = ActorManager.Instance.GetControlActor();
		if (actor == null)
			return;

		int point = (int)actor.m_gamePlayerInfo.m_money;
		int maxPoint = (int)actor.m_gamePlayerInfo.m_maxMoney;

		string text = point + "/" + maxPoint + "$";
		if (text != m_prevText)
		{
			UILabel label = gameObject.GetComponent<UILabel>();
			label.text = text;

			m_prevText = text;
		}
	}
}
