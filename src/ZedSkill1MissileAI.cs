/*
 * Zed's skill 1 missile: it deals no attack of its own and, on death, leaves a shadow facing the
 * owner's direction and arms the owner's second skill 1 cast.
 */
using UnityEngine;



public class ZedSkill1MissileAI : ThruMissileAI
{
    bool firstAttack = true;


    public ZedSkill1MissileAI()
    {
    }

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Attack()
    {
    }

    /// <summary>
    /// The owner's state machine must be a ZedSM, or the cast that registers the shadow throws.
    /// </summary>
    public override void Death()
    {
            Actor owner = m_actor.m_stateMachine.m_owner;

            Vector3 objPos = m_actor.GetPosition();
            // Shadow height is fixed at 2, whatever height the missile had.
            objPos.y = 2f;
            Actor tempActor = owner.CreateMissile("skill1_shadow", objPos, null);
            tempActor.GetHumanSM().SetDirection(owner.GetHumanSM().m_direction);
            ((ZedSM)owner.m_stateMachine).SetShadow(tempActor);

            Object t = Resources.Load("Particle/zed/skill1_spawn");
            if (t != null)
            {
                GameObject go = (GameObject)Object.Instantiate(t);
                go.GetComponent<FxMakerParticleAttach>().m_targetRoot = m_actor.gameObject;
            }

        owner.GetHumanSM().GetCastSkill(1).m_secondSkill = true;
        // Resetting the elapsed time makes the second-cast timer start now.
        owner.GetHumanSM().GetCastSkill(1).m_secondSkillElapsedTime = 0f;

        base.Death();
    }
}
