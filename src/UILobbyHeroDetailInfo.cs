/*
 * Holds the hero for the info tab and builds coloured ability lines from NGUI colour tags.
 */
using UnityEngine;
using EveCommon;

using VallaDor;
using GameServer;

public class UILobbyHeroDetailInfo : MonoBehaviour {
    public UILabel m_heroDescriptionLabel;
    public UILabel m_heroSpeechLabel;
    public UILabel m_heroAbilityLabel;

    public HeroInfo m_heroInfo;

    // Use this for initialization
    void Start () {
    }
	
    // Update is called once per frame
    void Update () {
    }

    void Refresh() {
    }

    public void SetInfo(HeroInfo heroInfo) {
        m_heroInfo = heroInfo;
    }

    /// <summary>
    /// Formats one line as the title, the base value, and a signed bonus that is green when
    /// positive and red when negative. For example, title ATK, base 100 and bonus 5 give 100
    /// followed by a green +5. A bonus of 0 prints only the base value.
    /// </summary>
    string GetAbilityString(string title, int baseValue, int plusValue) {
        if (plusValue > 0) {
            string color = string.Format("[20FF20]");
            return string.Format("[FFB000]{0} : [FFFFFF]{1}{2}{3:+0;-0}[-]\n", title, baseValue, color, plusValue);
        }
        else if (plusValue < 0) {
            string color = string.Format("[FF2020]");
            return string.Format("[FFB000]{0} : [FFFFFF]{1}{2}{3:+0;-0}[-]\n", title, baseValue, color, plusValue);
        }
        else {
            return string.Format("[FFB000]{0} : [FFFFFF]{1}[-]\n", title, baseValue);
        }
    }
}
