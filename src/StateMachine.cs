/*
 * An actor's states. SetState leaves the old state and enters the new one, calling the virtual
 * enter and leave hooks and then whatever an AI registered for that state in m_enterEventMap or
 * m_leaveEventMap; asking for the state it is already in does nothing. The owning Actor calls
 * OnUpdate every frame, which runs the state's own update and then the AI's entry in
 * m_updateEventMap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class StateMachine : MonoBehaviour
{
    public enum State
    {
        None,
        Idle,
        Run,
        Attack,
        Skill,
        Stun,
        Temptation,
        Death,
    }

    public delegate void OnDamageDelegate(Actor attacker, float totalDamage);

    public State m_state { get; protected set; }
    public Actor m_actor { get; protected set; }
    /// <summary>For a missile, the actor that fired it.</summary>
    public Actor m_owner { get; set; }
    public Actor m_target { get; protected set; }
    /// <summary>False while the actor is in the air.</summary>
    public bool m_landed { get; protected set; }

    public Dictionary<State, Action<State>> m_enterEventMap = new Dictionary<State, Action<State>>();
    public Dictionary<State, Action<State>> m_updateEventMap = new Dictionary<State, Action<State>>();
    public Dictionary<State, Action<State>> m_leaveEventMap = new Dictionary<State, Action<State>>();
    public OnDamageDelegate m_onDamage;

    public virtual void Init()
    {
        m_actor = GetComponent<Actor>();
        m_landed = true;
    }

    public void SetTarget(Actor target)
    {
        m_target = target;
    }

    public void SetState(State state)
    {
        if (m_state == state)
            return;

        // 죽은 뒤에는 다른 상태로 바뀌지 않는다.
        if (m_state == State.Death)
            return;

        State prevState = m_state;
        OnLeaveState(prevState);
        Action<State> handler;
        if (m_leaveEventMap.TryGetValue(prevState, out handler))
            handler(prevState);

        m_state = state;
        OnEnterState(state, prevState);
        if (m_enterEventMap.TryGetValue(state, out handler))
            handler(state);
    }

    public void OnUpdate()
    {
        OnUpdateState(m_state);

        Action<State> handler;
        if (m_updateEventMap.TryGetValue(m_state, out handler))
            handler(m_state);
    }

    protected virtual void OnEnterState(State state, State prevState)
    {
    }

    protected virtual void OnUpdateState(State state)
    {
    }

    protected virtual void OnLeaveState(State state)
    {
    }
}
