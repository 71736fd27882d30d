/*
 * Skill tab: hands the hero and each row index to the per-skill rows, and every frame refreshes
 * the player's skill points and the time left until the next point.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroDetailSkill : MonoBehaviour {
    public UILobbyHeroDetailSkillInfo[] m_skillInfo;
    public UILabel m_skillPointLabel;
    public UILabel m_skillPointTimeLabel;

    private HeroInfo m_heroInfo;

    // Use this for initialization
    void Start () {
    }

    void OnEnable() {
    }

    // Update is called once per frame
    void Update () {
        // The skill point total is brought up to date before it is read, so the label reflects
        // elapsed time.
        NetworkManager.Instance.m_gameNetClient.m_playerInfo.UpdateSkillPoint();

        m_skillPointLabel.text = string.Format("{0}", NetworkManager.Instance.m_gameNetClient.m_playerInfo.m_skillPoint);

        System.TimeSpan remainTime = NetworkManager.Instance.m_gameNetClient.m_playerInfo.GetRemainSkillPointTime();

        // Remaining time prints as minutes and seconds, e.g. 125 seconds gives 02:05; at zero or
        // below, the label is blanked.
        if (remainTime.TotalSeconds > 0) {
            m_skillPointTimeLabel.text = string.Format("{0:00}:{1:00}", remainTime.Minutes, remainTime.Seconds);
        }
        else {
            m_skillPointTimeLabel.text = string.Empty;
        }
    }

    public void SetInfo(HeroInfo info) {
        m_heroInfo = info;

        for (int i = 0; i < m_skillInfo.Length; ++i) {
            m_skillInfo[i].SetInfo(m_heroInfo, (byte)i);
        }
    }
}
