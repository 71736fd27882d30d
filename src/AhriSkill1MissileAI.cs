/*
 * Drives a homing missile that waits beside its caster, then seeks a nearby enemy and deals magic
 * damage on hit. The offset from the owner is captured in Start and reapplied on every idle
 * update; entering Run picks a target or ends the missile.
 */
using UnityEngine;

/// <summary>
/// 스킬1 미사일
/// </summary>
public class AhriSkill1MissileAI : TargetMissileAI
{
	Vector3 m_posOffset;
	
    //----------------------------------------
    // 인스턴스 메서드
    //----------------------------------------
    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();

		m_posOffset = m_actor.GetPosition() - m_sm.m_owner.GetPosition();

		// 이동
		m_sm.m_enterEventMap.Add (StateMachine.State.Run, OnEnterRun);
	}

	protected override void OnUpdateIdle(StateMachine.State state)
	{
		base.OnUpdateIdle(state);

		// 캐릭터 따라 다님
		m_actor.transform.localPosition = m_sm.m_owner.GetPosition () + m_posOffset;
	}

	private void OnEnterRun(StateMachine.State state)
	{
		m_actor.m_multiSound.Play("skill1_missile_start", false);
		
		// Heroes and monsters within 7 units are preferred, and minions are searched only when
		// none is found; with no target at all the missile goes straight to Death.
		var target = ActorManager.Instance.GetActorInRangeForHero(m_actor, 7f, false, true, Actor.ActorType.Hero | Actor.ActorType.Monster);
		if(target == null)
		{
			target = ActorManager.Instance.GetActorInRangeForHero(m_actor, 7f, false, true, Actor.ActorType.Minion);
		}
		
		if(target != null)
		{
			m_sm.SetTarget(target); // 공격할 적 즉시 타겟으로 지정
		}
		else
		{
			m_sm.SetState (StateMachine.State.Death);
		}
	}

	//----------------------------------------
	// 오버라이드
	//----------------------------------------
	public override void Attack()
	{
		Actor target = m_sm.m_target;
		CreateDamageParticle();
		
		// Example: magic attack 100 at level 2 gives 40 + 52 + 32 = 124.
		double damage = m_sm.m_owner.m_mag_att * 0.4;		
		damage += 52d + (m_sm.m_owner.GetSkillLevel(1) - 1) * 32d;
	
		target.OnDamage(this.gameObject, 0, damage, 0);
		
		// SFX
		m_sm.m_owner.m_multiSound.Play("hit2", false);
	}
}
