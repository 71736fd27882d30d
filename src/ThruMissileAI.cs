/*
 * A missile that flies straight on in the direction its caster faced, striking everything it
 * passes within m_attackRange (Attack keeps m_attackedList so each is struck once), and dies when
 * its life runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ThruMissileAI : AI
{
    public float m_lifeTime = 1f;
    public float m_attackRange = 1f;
    public string m_damageParticleName = "hit";
    public string m_damageSoundName = "hit";

    protected HumanSM m_sm;
    protected Vector3 m_moveDirection;
    protected LinkedList<Actor> m_attackedList = new LinkedList<Actor>();

    public override void Awake()
    {
        base.Awake();
        m_sm = GetComponent<HumanSM>();
    }

    public override void Start()
    {
        base.Start();

        m_moveDirection = m_sm.m_owner != null ? m_sm.m_owner.GetDirection() : m_actor.GetDirection();
        m_sm.m_updateEventMap[StateMachine.State.Run] = OnUpdateRun;
        m_sm.SetState(StateMachine.State.Run);
    }

    protected virtual void OnUpdateRun(StateMachine.State state)
    {
        m_lifeTime -= m_actor.m_elapsedTime;
        m_sm.SetMoveDirection(m_moveDirection);

        if (m_lifeTime <= 0f)
        {
            Death();
        }
        else
        {
            Attack();
        }
    }

    public abstract void Attack();

    public virtual void Death()
    {
        m_sm.SetState(StateMachine.State.Death);
    }
}
