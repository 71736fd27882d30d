/*
 * Katarina's state machine. Her bouncing blade (skill 0) leaves a mark on whom it strikes; her
 * other hits detonate the mark for extra magic damage.
 */
public class KatarinaSM : HumanSM
{
    public void Skill0AdditionalDamage(Actor target)
    {
        if (target.m_buffsInfo.ContainBuff(GameServer.BuffsData.Type.KatarinaSkill0) == false)
            return;

        double damage = 15d + m_actor.GetSkillLevel((int)Skill.Skill0) * 15d + m_actor.m_mag_att * 0.15;
        target.m_buffsInfo.RemoveBuff(GameServer.BuffsData.Type.KatarinaSkill0);
        target.OnDamage(gameObject, 0, damage, 0);
    }
}
