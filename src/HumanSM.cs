/*
 * The state machine of every fighter: heroes, minions, monsters, turrets and missiles.
 * - Run moves the actor along its move direction at its speed; a hero told to attack a target out
 *   of range runs to it first.
 * - Attack waits out the attack cool time (one over the attack speed); the hit lands 30% into it,
 *   through the animation's attack event when the character handles it, else as a plain hit on
 *   the target, and the actor is idle again at half of it.
 * - Skill spends the skill's mana and starts its cool time; the hit lands 0.3 s in, through the
 *   skill event when handled, else by firing the skill's missile if the hero has one.
 * - Death keeps the body m_remainDeathTime seconds, then removes the actor.
 * A hero's skills open with its growth grade: skill N needs grade N. A hero with no mana casts for
 * nothing.
 */
using System;
using UnityEngine;

public class HumanSM : StateMachine
{
    public enum Skill
    {
        Skill0,
        Skill1,
        Skill2,
        Skill3,
    }

    public class CastSkill
    {
        public bool m_enable;
        public float m_coolTime;
        /// <summary>Seconds since the skill was last cast.</summary>
        public float m_elpasedTime = float.MaxValue;
        /// <summary>The mana a cast costs.</summary>
        public float m_mp;
        /// <summary>Set while the skill's second cast is open.</summary>
        public bool m_secondSkill;
        public float m_secondSkillElapsedTime;
    }

    static readonly float[] m_defaultCoolTime = { 6f, 8f, 10f, 30f };
    static readonly float[] m_defaultMp = { 40f, 50f, 60f, 100f };
    const float m_secondSkillTime = 4f;
    const float m_skillHitTime = 0.3f;
    const float m_skillTime = 0.6f;

    protected CastSkill[] m_castSkill;
    protected float m_remainDeathTime;
    protected int m_castingSkill;

    public Vector3 m_direction { get; protected set; }

    Vector3 m_moveDirection;
    float m_stateElapsedTime;
    float m_attackElapsedTime = float.MaxValue;
    bool m_hit;
    bool m_chaseTarget;
    bool m_removed;

    public HumanSM()
    {
        m_direction = Vector3.forward;
        m_castSkill = new CastSkill[4];
        for (int i = 0; i < m_castSkill.Length; ++i)
        {
            m_castSkill[i] = new CastSkill { m_coolTime = m_defaultCoolTime[i], m_mp = m_defaultMp[i] };
        }
    }

    public override void Init()
    {
        base.Init();

        GameServer.HeroInfo heroInfo = m_actor.GetHeroInfo();
        if (heroInfo != null && m_actor.m_actorType == Actor.ActorType.Hero)
        {
            for (int i = 0; i < m_castSkill.Length; ++i)
            {
                m_castSkill[i].m_enable = heroInfo.m_grade >= i;
                if (m_actor.m_max_mp <= 0f)
                    m_castSkill[i].m_mp = 0f;
            }
        }
    }

    public CastSkill GetCastSkill(int skill)
    {
        return m_castSkill[skill];
    }

    public void SetDirection(Vector3 direction)
    {
        direction.y = 0;
        if (direction.sqrMagnitude > 0)
        {
            m_direction = direction.normalized;
            transform.forward = m_direction;
        }
    }

    public void SetMoveDirection(Vector3 direction)
    {
        m_moveDirection = direction;
        SetDirection(direction);
    }

    public float GetAttackCoolTime()
    {
        return 1f / Mathf.Max(0.1f, m_actor.m_att_speed);
    }

    public float GetAttackCoolTimeRate()
    {
        return Mathf.Clamp01(m_attackElapsedTime / GetAttackCoolTime());
    }

    bool CanAct()
    {
        return m_state != State.Death && m_state != State.Stun && m_state != State.Temptation && m_state != State.Skill;
    }

    public bool IsInAttackRange(Actor target)
    {
        float dist = (target.GetPosition() - m_actor.GetPosition()).magnitude;
        dist -= target.GetBodyRadius();
        dist -= m_actor.GetBodyRadius();
        return dist <= m_actor.m_att_range;
    }

    /// <summary>
    /// Attacks the target once the cool time allows. Out of range, an actor that may turn runs to
    /// the target first; one with a fixed direction, such as a turret, does nothing.
    /// </summary>
    public virtual void Attack(bool fixedDirection)
    {
        if (m_target == null || m_target.IsDeath() || CanAct() == false || m_state == State.Attack)
            return;

        if (IsInAttackRange(m_target) == false)
        {
            if (fixedDirection == false)
            {
                m_chaseTarget = true;
                SetState(State.Run);
            }
            return;
        }

        if (fixedDirection == false)
            SetDirection(m_target.GetPosition() - m_actor.GetPosition());

        if (m_attackElapsedTime < GetAttackCoolTime())
            return;

        SetState(State.Attack);
    }

    public bool UseSkill(int skill)
    {
        CastSkill cast = m_castSkill[skill];
        if (cast.m_enable == false || CanAct() == false || cast.m_elpasedTime < cast.m_coolTime || m_actor.m_mp < cast.m_mp)
            return false;

        m_actor.m_mp -= cast.m_mp;
        cast.m_elpasedTime = 0f;
        m_castingSkill = skill;
        if (m_target != null && m_target.IsLive())
            SetDirection(m_target.GetPosition() - m_actor.GetPosition());
        SetState(State.Skill);
        return true;
    }

    /// <summary>Called after each attack hit, whether or not it found a target.</summary>
    public void OnAttack()
    {
        m_actor.m_multiSound.Play("attack", false);
    }

    public virtual void OnEnterSkill()
    {
        m_actor.SetAnimation(string.Format("skill{0}", m_castingSkill));
    }

    public virtual void OnUpdateSkill()
    {
        if (m_hit == false && m_stateElapsedTime >= m_skillHitTime)
        {
            m_hit = true;
            if (m_actor.m_actorAniEvent.RaiseSkill(m_castingSkill) == false)
                OnSkillHit(m_castingSkill);
        }

        if (m_stateElapsedTime >= m_skillTime)
            SetState(State.Idle);
    }

    public virtual void OnLeaveSkill()
    {
    }

    /// <summary>Fires the skill's missile, if the hero has one: at its target for a homing one.</summary>
    protected virtual void OnSkillHit(int skill)
    {
        string name = string.Format("skill{0}", skill);
        Type missileAI = Actor.GetMissileAIType(m_actor.m_resourceName, name);
        if (missileAI == null)
            return;

        Actor target = m_target != null && m_target.IsLive() ? m_target : ActorManager.Instance.GetActorInRangeForHero(m_actor, 7f, false);
        if (target == null && missileAI.IsSubclassOf(typeof(TargetMissileAI)))
            return;

        m_actor.CreateMissile(name, m_actor.GetPosition() + m_direction, target);
    }

    public virtual void OnEnterDeath()
    {
        m_remainDeathTime = m_actor.m_actorType == Actor.ActorType.Missile ? 0f : 1.5f;
        m_actor.m_buffsInfo.ClearBuff();
        m_actor.SetAnimation("death");
    }

    protected override void OnEnterState(State state, State prevState)
    {
        m_stateElapsedTime = 0f;
        m_hit = false;

        switch (state)
        {
            case State.Idle:
                m_actor.SetAnimation("idle");
                break;
            case State.Run:
                m_actor.SetAnimation("run");
                break;
            case State.Attack:
                m_attackElapsedTime = 0f;
                if (prevState == State.Run && m_actor.m_actorType == Actor.ActorType.Hero)
                    m_actor.m_kiting.value++;
                m_actor.SetAnimation("attack");
                break;
            case State.Skill:
                m_chaseTarget = false;
                OnEnterSkill();
                break;
            case State.Stun:
                m_chaseTarget = false;
                m_actor.SetAnimation("stun");
                break;
            case State.Death:
                OnEnterDeath();
                break;
        }
    }

    protected override void OnLeaveState(State state)
    {
        if (state == State.Skill)
            OnLeaveSkill();
    }

    protected override void OnUpdateState(State state)
    {
        float elapsedTime = m_actor.m_elapsedTime;
        m_stateElapsedTime += elapsedTime;
        m_attackElapsedTime += elapsedTime;

        foreach (CastSkill cast in m_castSkill)
        {
            cast.m_elpasedTime += elapsedTime;
            if (cast.m_secondSkill)
            {
                cast.m_secondSkillElapsedTime += elapsedTime;
                cast.m_secondSkill = cast.m_secondSkillElapsedTime < m_secondSkillTime;
            }
        }

        switch (state)
        {
            case State.Run:
                if (m_chaseTarget)
                    UpdateChase();
                if (m_state == State.Run)
                    transform.position += m_moveDirection * m_actor.m_moveSpeed * elapsedTime;
                break;
            case State.Attack:
                UpdateAttack();
                break;
            case State.Skill:
                OnUpdateSkill();
                break;
            case State.Death:
                m_remainDeathTime -= elapsedTime;
                if (m_remainDeathTime <= 0f && m_removed == false)
                {
                    m_removed = true;
                    ActorManager.Instance.RemoveActor(m_actor, true);
                }
                break;
        }
    }

    void UpdateChase()
    {
        if (m_target == null || m_target.IsDeath())
        {
            m_chaseTarget = false;
            SetState(State.Idle);
        }
        else if (IsInAttackRange(m_target))
        {
            m_chaseTarget = false;
            Attack(false);
            if (m_state == State.Run)
                SetState(State.Idle);
        }
        else
        {
            Vector3 direction = m_target.GetPosition() - m_actor.GetPosition();
            direction.y = 0;
            SetMoveDirection(direction.normalized);
        }
    }

    void UpdateAttack()
    {
        float coolTime = GetAttackCoolTime();
        if (m_hit == false && m_stateElapsedTime >= coolTime * 0.3f)
        {
            m_hit = true;
            if (m_actor.m_actorAniEvent.RaiseAttack() == false)
            {
                if (m_target != null && m_target.IsLive())
                    m_target.OnAttackDamage(gameObject, 0, 0, 0);
                OnAttack();
            }
        }

        if (m_stateElapsedTime >= coolTime * 0.5f)
            SetState(State.Idle);
    }
}
