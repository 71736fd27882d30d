/*
 * Base of the actors' AIs. It finds the actor it drives; the AI thinks on a tick of m_updateTime
 * seconds of the actor's own clock, which IsUpdateAI reports, so a stopped actor does not think.
 * Missiles show their hits through CreateDamageParticle.
 */
using UnityEngine;

public abstract class AI : MonoBehaviour
{
    public float m_eyeRange = 7f;
    public float m_chaseRange = 10f;
    public float m_updateTime = 0.2f;

    protected Actor m_actor;

    float m_updateElapsedTime;
    int m_lastUpdateFrame = -1;

    public virtual void Awake()
    {
        m_actor = GetComponent<Actor>();
    }

    public virtual void Start()
    {
    }

    /// <summary>A missile's hit effect, Particle/(hero)/(name), lasting a second where the hit landed.</summary>
    protected void CreateDamageParticle(Vector3 pos, string name)
    {
        Object.Destroy(Object.Instantiate(Resources.Load(string.Format("Particle/{0}/{1}", m_actor.m_resourceName, name)), pos, Quaternion.identity), 1f);
    }

    /// <summary>True once per tick; the clock advances at most once a frame however often it is asked.</summary>
    protected bool IsUpdateAI()
    {
        if (m_lastUpdateFrame != Time.frameCount)
        {
            m_lastUpdateFrame = Time.frameCount;
            m_updateElapsedTime += m_actor.m_elapsedTime;
        }

        if (m_updateElapsedTime < m_updateTime)
            return false;

        m_updateElapsedTime = 0f;
        return true;
    }
}
