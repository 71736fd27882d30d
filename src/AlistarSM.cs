/*
 * Character state machine that connects animation events to game actions. The attack event deals a
 * melee hit. The four skill events route to an empty handler. In test mode all four skills are
 * enabled with 3-second cooldowns. The skill enter, update and leave overrides only defer to the
 * base class.
 */
using UnityEngine;

public class AlistarSM : HumanSM
{
    public AlistarSM()
    {
    }

    public override void Init()
    {
        base.Init();
        m_actor.m_actorAniEvent.m_attackEvent += OnAnimationEventAttack;
        // These anonymous lambdas capture the skill index and are not stored, so they cannot be
        // unsubscribed with -=.
        m_actor.m_actorAniEvent.m_skill0Event += () => { OnAnimationEventSkill(0); };
        m_actor.m_actorAniEvent.m_skill1Event += () => { OnAnimationEventSkill(1); };
        m_actor.m_actorAniEvent.m_skill2Event += () => { OnAnimationEventSkill(2); };
        m_actor.m_actorAniEvent.m_skill3Event += () => { OnAnimationEventSkill(3); };

        if (GameManager.Instance.m_testMode)
        {
            m_castSkill[(int)Skill.Skill0].m_enable = true;
            m_castSkill[(int)Skill.Skill0].m_coolTime = 3.0f;
            m_castSkill[(int)Skill.Skill1].m_enable = true;
            m_castSkill[(int)Skill.Skill1].m_coolTime = 3.0f;
            m_castSkill[(int)Skill.Skill2].m_enable = true;
            m_castSkill[(int)Skill.Skill2].m_coolTime = 3.0f;
            m_castSkill[(int)Skill.Skill3].m_enable = true;
            m_castSkill[(int)Skill.Skill3].m_coolTime = 3.0f;
        }
    }

    public override void OnEnterSkill()
    {
        base.OnEnterSkill();
    }

    public override void OnUpdateSkill()
    {
        base.OnUpdateSkill();
    }

    public override void OnLeaveSkill()
    {
        base.OnLeaveSkill();
    }

    public void OnAnimationEventAttack()
    {
        // The reach is the actor's attack range plus 0.5 within a 90-degree arc. Only a single
        // target, if any, is hit.
        Actor target = ActorManager.Instance.GetActorInAttackRange(m_actor, m_actor.m_att_range+0.5f, 90.0f, false, true);
        if( target != null )
        {
            target.OnAttackDamage(gameObject, 0, 0, 0);
        }
        // OnAttack runs whether or not a target was found.
        OnAttack();
    }

    public void OnAnimationEventSkill(int skill)
    {
    }

}
