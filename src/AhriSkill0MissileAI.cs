/*
 * Drives a pass-through missile that flies out, slows to a stop, then flies back to its caster,
 * damaging every actor it touches. Each run-state update ages the lifetime, updates a speed that
 * falls 40 units per second, steers outward or toward the owner, and calls Attack. At the turn the
 * list of already-hit actors is emptied, so everything can be struck again on the way back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 스킬0 미사일
/// </summary>
public class AhriSkill0MissileAI : ThruMissileAI
{
	private bool firstAttack = true;
	private bool m_moveFront = true;
	/// <summary>
	/// Signed speed: from 20 it reaches zero after 0.5 s, then grows negative, so the return speed
	/// is 20 again after another 0.5 s.
	/// </summary>
	private float m_moveSpeed = 20;

    //----------------------------------------
    // 인스턴스 메서드
    //----------------------------------------
    public override void Awake()
    {
        base.Awake();

		m_moveFront = true;
    }

    public override void Start()
    {
        base.Start();
    }

	// 이동
	protected override void OnUpdateRun(StateMachine.State state)
	{
		if (m_sm.m_owner == null)
			return;
		
		m_lifeTime -= m_actor.m_elapsedTime;

		// 감소
		var before = m_moveSpeed;
		m_moveSpeed -= (m_actor.m_elapsedTime*40);

		// 돌아가는 시점 체크
		if (before >= 0 && m_moveSpeed < 0)
		{
			m_moveFront = false;
			
			// 이동한 거리 만큼 재타격 처리
			m_attackedList.Clear();
		}
		
		if (m_moveFront)
		{
			m_actor.m_moveSpeed = m_moveSpeed;
			m_sm.SetMoveDirection (m_moveDirection);						
		}
		else
		{
			m_actor.m_moveSpeed = -m_moveSpeed;
			
			// 돌아가는 방향 체크
			var temp = (m_sm.m_owner.GetCenterPosition() - m_actor.GetCenterPosition());
			var back_len = temp.magnitude;
			temp.Normalize();
			
			m_sm.SetMoveDirection (temp);
			
			// Dies when the remaining distance to the owner fits within this frame's step.
			if (back_len <= m_actor.m_moveSpeed * m_actor.m_elapsedTime)
			{
				Death();
			}
		}
		
		if (m_lifeTime <= 0)
		{
			Death();
		}
		else
		{
			// 마법 공격
			Attack();
		}
	}

	//----------------------------------------
	// 오버라이드
	//----------------------------------------
	public override void Attack()
	{
		// Example: magic attack 100 at skill level 3 gives 35 + 40 + 2 * 25 = 125.
		double damage = m_sm.m_owner.m_mag_att * 0.35;
		damage += 40 + (m_sm.m_owner.GetSkillLevel(0)-1) * 25;
		
		List<Actor> actor_list = ActorManager.Instance.GetAllActorInRange(m_actor, m_attackRange, false, true, Actor.ActorType.Hero | Actor.ActorType.Minion | Actor.ActorType.Monster);
		
		foreach (Actor actor in actor_list)
		{			
			if (m_attackedList.Contains(actor)) // 이미 공격 당했으면 패스
				continue;
			
			actor.OnDamage(this.gameObject, 0, 0, damage);
			
			// 타격한 캐릭터 목록에 등록
			m_attackedList.AddFirst(actor); // 가장 먼저 타격 대상에 등록

			// 타격 이펙트 효과
			CreateDamageParticle(actor.GetCenterPosition(), m_damageParticleName);
			m_sm.m_owner.m_multiSound.Play(m_damageSoundName, false);
		}
	}	
}
