/*
 * The points in an actor's attack and skill animations where the hit lands. A state machine that
 * handles a point itself subscribes to its event; raising an event reports whether anyone did, so
 * the state machine can fall back to the plain hit.
 */
using System;

public class ActorAniEvent
{
    public Action m_attackEvent;
    public Action m_skill0Event;
    public Action m_skill1Event;
    public Action m_skill2Event;
    public Action m_skill3Event;

    public bool RaiseAttack()
    {
        return Raise(m_attackEvent);
    }

    public bool RaiseSkill(int skill)
    {
        switch (skill)
        {
            case 0: return Raise(m_skill0Event);
            case 1: return Raise(m_skill1Event);
            case 2: return Raise(m_skill2Event);
            case 3: return Raise(m_skill3Event);
        }
        return false;
    }

    bool Raise(Action handler)
    {
        if (handler == null)
            return false;

        handler();
        return true;
    }
}
