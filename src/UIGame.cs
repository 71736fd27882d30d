/*
 * The battle HUD. Each frame it shows the player's hero: level, hp, mana, the money its last hits
 * earned and game points; and the clock. Its buttons attack (the hero takes the best target in
 * sight if it has none, and runs to it), cast a skill, pause the game and open the item shop.
 */
using UnityEngine;

public class UIGame : MonoBehaviour
{
    public UILabel m_levelLabel;
    public UILabel m_hpLabel;
    public UILabel m_moneyLabel;
    public UILabel m_pointLabel;
    public UILabel m_timeLabel;
    public UIGamePause m_pausePanel;

    void Awake()
    {
        m_pausePanel.gameObject.SetActive(false);
    }

    void Update()
    {
        Actor actor = ActorManager.Instance.GetControlActor();
        if (actor == null)
            return;

        m_levelLabel.text = string.Format("Lv.{0}", actor.m_level.value);
        m_hpLabel.text = string.Format("{0}/{1} ({2}/{3})", (int)actor.m_hp.value, actor.m_max_hp, (int)actor.m_mp, (int)actor.m_max_mp);
        m_moneyLabel.text = string.Format("{0}$", actor.m_money.value);
        m_pointLabel.text = actor.m_game_point.value.ToString();

        int seconds = (int)GameManager.Instance.m_elapsedTime.value;
        m_timeLabel.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    public void OnClickAttackButton()
    {
        Actor actor = ActorManager.Instance.GetControlActor();
        HumanSM sm = actor.GetHumanSM();

        if (sm.m_target == null || sm.m_target.IsDeath())
        {
            sm.SetTarget(ActorManager.Instance.GetActorInRangeForHero(actor, 40f, false));
        }

        sm.Attack(false);
    }

    public void OnClickSkillButton(int skill)
    {
        ActorManager.Instance.GetControlActor().GetHumanSM().UseSkill(skill);
    }

    public void OnClickPauseButton()
    {
        m_pausePanel.gameObject.SetActive(true);
    }

    public void OnClickShopButton()
    {
        UIGameMain.Instance.m_gameShopPanel.gameObject.SetActive(true);
    }
}
