/*
 * Zed's state machine. It keeps the shadow his skill 1 leaves behind; a new shadow takes the old
 * one's place.
 */
public class ZedSM : HumanSM
{
    Actor m_shadow;

    public void SetShadow(Actor shadow)
    {
        if (m_shadow != null && m_shadow != shadow && m_shadow.IsLive())
        {
            m_shadow.GetHumanSM().SetState(State.Death);
        }

        m_shadow = shadow;
    }
}
