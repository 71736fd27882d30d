/*
 * A missile that flies straight on in the direction its caster faced until Attack reports that it
 * struck something, or its life runs out; either way it dies.
 */
using UnityEngine;

public abstract class NonTargetMissileAI : AI
{
    public float m_lifeTime = 1f;
    public float m_attackRange = 1f;
    public string m_damageParticleName = "hit";
    public string m_damageSoundName = "hit";

    protected HumanSM m_sm;
    protected Vector3 m_moveDirection;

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

        if (Attack() || m_lifeTime <= 0f)
        {
            m_sm.SetState(StateMachine.State.Death);
        }
    }

    public abstract bool Attack();
}
