/*
 * Holds one timed status effect applied to an actor, together with the actor that cast it. The
 * owning list calls OnEnable once the effect is added, then OnUpdate every frame until it returns
 * false, then OnDisable when the effect is removed. Each hook branches on the buff id. Entering an
 * effect can change the state machine, scale, sound or duration and spawn a particle. Leaving it
 * restores what it changed, frees the particle, and for one buff type deals the damage gathered by
 * AddDamage.
 */
using UnityEngine;
using GameServer;

public class ActorBuffInfo
{ 
    public ActorBuffInfo(Actor actor, BuffData buffData, Actor castActor)
    {
        m_actor = actor;
        m_castActor = castActor;
        m_buffData = buffData;

        // Duration is copied per instance so OnEnable can override it without touching the shared
        // BuffData.
        m_time = m_buffData.m_time;
    }

    public BuffData m_buffData { get; protected set; }
    public Actor m_castActor { get; protected set; }

    private Actor m_actor = null;
    private GameObject m_particle = null;
    private float m_elapsedTime = 0f;
    private float m_dotElapsedTime = 0f;
    private float m_time;
    /// <summary>
    /// Running total from AddDamage, spent only by the Monster_Slash_2 branch of OnDisable.
    /// </summary>
    private float m_damage = 0;

    public void OnEnable()
    {
        if( m_buffData.m_id == (ushort)BuffsData.Type.Stun )
        {
            m_actor.m_stateMachine.SetState(StateMachine.State.Stun);
        }

        if (m_buffData.m_id == (ushort)BuffsData.Type.Nocking)
        {
            m_actor.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }

        

        if( m_buffData.m_id == (ushort)BuffsData.Type.Blood_Slave )
        {
            m_actor.m_multiSound.Play("skill3",false);
        }

        if ( m_buffData.m_id == (ushort)BuffsData.Type.Twisted_Track )
        {
            m_actor.m_stateMachine.SetState(StateMachine.State.Temptation);
            // The caster's skill level stretches the duration, for example level 3 gives 1 + 2 *
            // 0.25 = 1.5 seconds.
            m_time = 1f + (m_castActor.GetSkillLevel(2) - 1)*0.25f;
        }

        // The particle is attached only when the named resource loads; otherwise the effect runs
        // without visuals.
        if ( m_buffData.m_particle_name.Length > 0)
        {
            string path = string.Format("Particle/Buff/{0}", m_buffData.m_particle_name);
            Object o = Resources.Load(path);
            if( o != null )
            { 
                m_particle = (GameObject)Object.Instantiate(o);
                m_particle.GetComponent<FxMakerParticleAttach>().m_targetRoot = m_actor.gameObject;
                Vector3 pos = m_actor.GetPosition();
                m_particle.transform.localPosition = pos;
            }
        }
    }

    public bool OnUpdate(float elapsedTime)
    {
        m_elapsedTime += elapsedTime;
        m_dotElapsedTime += elapsedTime;

        // At most one tick fires per call, with the remainder carried forward. With a 1 s
        // interval, a 2.5 s frame fires once and leaves 1.5 s, so the next frame fires again.
        if (m_dotElapsedTime >= m_buffData.m_dot_effect_time)
        {
            m_dotElapsedTime -= m_buffData.m_dot_effect_time;
            OnDotEffect();
        }

        // The tick check runs before expiry, so the final frame can still deal a tick. The
        // comparison is strict, so a 3 s buff ends on the first frame where elapsed time passes 3.
        if ( m_elapsedTime > m_time )
        {
            return false;
        }

        // While this buff lasts, landing keeps forcing Stun on every frame.
        if (m_buffData.m_id == (ushort)BuffsData.Type.SwingUp && m_actor.m_stateMachine.m_landed)
        {
            m_actor.m_stateMachine.SetState(StateMachine.State.Stun);
        }
        return true;
    }

    public void OnDotEffect()
    {
        if (m_buffData.m_id == (ushort)BuffsData.Type.Bleeding )
        {
            // Each tick deals a flat 10 through OnDamage, credited to the caster.
            m_actor.OnDamage(m_castActor.gameObject, 0, 0, 10 );
        }
    }

    public void OnDisable()
    {
        if (m_buffData.m_id == (ushort)BuffsData.Type.Stun )
        {
            // The state is reset only if the buff's own state is still active, so a state that
            // something else set since then is left alone.
            if ( m_actor.m_stateMachine.m_state == StateMachine.State.Stun )
            {
                m_actor.m_stateMachine.SetState(StateMachine.State.Idle);
            }
        }
        else if ( m_buffData.m_id == (ushort)BuffsData.Type.SwingUp )
        {
            if (m_actor.m_stateMachine.m_state == StateMachine.State.Stun)
            {
                m_actor.m_stateMachine.SetState(StateMachine.State.Idle);
            }
        }
        else if (m_buffData.m_id == (ushort)BuffsData.Type.Patrol)
        {
            if (m_actor.m_stateMachine.m_state == StateMachine.State.Idle)
            {
                m_actor.SetAnimation("idle");
            }
        }
        else if (m_buffData.m_id == (ushort)BuffsData.Type.Nocking)
        {
            m_actor.transform.localScale = Vector3.one; 
        }
        else if ( m_buffData.m_id == (ushort)BuffsData.Type.Monster_Slash_2)
        {
            // Skill levels 1 to 3 release 20%, 35% or 50% of the stored damage. For example, 200
            // stored at level 2 gives 70. Any other level releases 0, but OnDamage is still called
            // and the sound still plays.
            double damage = 0;
            int skill_level = m_castActor.GetSkillLevel((int)HumanSM.Skill.Skill2);
            switch (skill_level)
            {
                case 1:
                    damage = m_damage * 0.2;
                    break;
                case 2:
                    damage = m_damage * 0.35;
                    break;
                case 3:
                    damage = m_damage * 0.5;
                    break;
            }

            m_actor.OnDamage(m_castActor.gameObject, 0, 0, damage);
            m_castActor.m_multiSound.Play("skill3_explosion", false);
        }
        else if (m_buffData.m_id == (ushort)BuffsData.Type.Twisted_Track)
        {
            if (m_actor.m_stateMachine.m_state == StateMachine.State.Temptation)
            {
                m_actor.m_stateMachine.SetState(StateMachine.State.Idle);
            }
        }
        else if( m_buffData.m_id == (ushort)BuffsData.Type.Leona_Passive )
        {
            m_actor.GetHumanSM().GetCastSkill(3).m_elpasedTime = 0;
            m_actor.GetHumanSM().GetCastSkill(3).m_mp = 100;
        }

        // Runs for every buff type, after the type-specific cleanup.
        if (m_particle != null)
        {
            Object.DestroyObject(m_particle);
            m_particle = null;
        }
    }

    /// <summary>
    /// With no attacker given, damage always counts. With one given, it counts only when it matches
    /// the caster.
    /// </summary>
    public void AddDamage( float damage, Actor attacker = null)
    {
        if( attacker != null && m_castActor != attacker )
        {
            return;
        }
        m_damage += damage;
    }
}
