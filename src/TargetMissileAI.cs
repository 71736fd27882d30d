/*
 * A homing missile: it waits m_waitTime beside where it was fired, then flies at its target (or,
 * once the target is gone, at where it was last seen), hits it on arrival and dies. It also dies
 * when its life runs out or, flying, it has nothing to seek.
 */
using UnityEngine;

public abstract class TargetMissileAI : AI
{
    public float m_lifeTime = 5f;
    public float m_waitTime = 0.5f;
    public string m_damageParticleName = "hit";

    protected HumanSM m_sm;
    protected Vector3 m_targetPos;

    public override void Awake()
    {
        base.Awake();
        m_sm = GetComponent<HumanSM>();
    }

    public override void Start()
    {
        base.Start();

        m_targetPos = m_sm.m_target != null ? m_sm.m_target.GetCenterPosition() : m_actor.GetCenterPosition();
        m_sm.m_updateEventMap[StateMachine.State.Idle] = OnUpdateIdle;
        m_sm.m_updateEventMap[StateMachine.State.Run] = OnUpdateRun;
    }

    protected virtual void OnUpdateIdle(StateMachine.State state)
    {
        m_waitTime -= m_actor.m_elapsedTime;
        if (m_waitTime <= 0f)
        {
            m_sm.SetState(StateMachine.State.Run);
        }
    }

    protected virtual void OnUpdateRun(StateMachine.State state)
    {
        Actor target = m_sm.m_target;
        m_lifeTime -= m_actor.m_elapsedTime;

        if (target == null)
        {
            m_sm.SetState(StateMachine.State.Death);
            return;
        }

        if (target.IsLive())
        {
            m_targetPos = target.GetCenterPosition();
        }

        Vector3 direction = m_targetPos - m_actor.GetCenterPosition();
        float length = direction.magnitude;
        m_sm.SetMoveDirection(direction.normalized);

        if (length <= m_actor.m_moveSpeed * m_actor.m_elapsedTime)
        {
            Attack();
            m_sm.SetState(StateMachine.State.Death);
        }
        else if (m_lifeTime <= 0f)
        {
            m_sm.SetState(StateMachine.State.Death);
        }
    }

    public abstract void Attack();

    /// <summary>The hit effect on the target.</summary>
    protected void CreateDamageParticle()
    {
        CreateDamageParticle(m_sm.m_target != null ? m_sm.m_target.GetCenterPosition() : m_targetPos, m_damageParticleName);
    }
}
