/*
 * Drives a homing blade that bounces between up to four enemies, each hit weaker than the last.
 * Every run-state update re-aims at the current target. On arrival, Attack damages the target and
 * records it, and the update then looks for an unhit actor within 5 units or ends the missile.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 스킬0 미사일
/// </summary>
public class KatarinaSkill0MissileAI : TargetMissileAI
{	
	/// <summary>
	/// Actors already struck; its count both caps the bounces and sets the damage falloff.
	/// </summary>
	private List<Actor> m_attackedActorList;	
	
    //----------------------------------------
    // 인스턴스 메서드
    //----------------------------------------
    public override void Awake()
    {
        base.Awake();
		
		m_attackedActorList = new List<Actor>();
    }

    public override void Start()
    {
        base.Start();
		this.audio.Play();
    }

	protected override void OnUpdateRun(StateMachine.State state)
	{
        Actor target = m_sm.m_target;

		m_lifeTime -= m_actor.m_elapsedTime;

		// 타겟이 존재하면 우선 타겟 방향으로
		if (target != null)
		{
			// Without a target the blade keeps heading for the last stored position.
			m_targetPos = target.GetCenterPosition();
		}
		
		// 대상 방향 체크
		Vector3 new_dir = (m_targetPos - m_actor.GetCenterPosition());
		float len = new_dir.magnitude;
		new_dir.Normalize();

		// 설정
		m_sm.SetMoveDirection (new_dir);
		
		// 대상까지 도달했으면
		if (len <= m_actor.m_moveSpeed * m_actor.m_elapsedTime)
		{
			Attack ();
			
			// 최대 4명까지 타격함.
			if (m_attackedActorList.Count < 4)
			{
				m_sm.SetTarget(null);
				
				List<Actor> out_list;
				
				// 다음 타겟 찾아서 할당
				out_list = ActorManager.Instance.GetAllActorInRange(m_actor, 5f, false, true, Actor.ActorType.Hero);
				foreach (var actor in out_list)
				{
					// 사용한 적 타겟이면 그냥 지나간다.
					if (m_attackedActorList.Contains(actor))
						continue;					
					
					m_sm.SetTarget(actor);
		
					break;
				}
				
				if (m_sm.m_target == null)
				{
					// 영웅이 없으면 미니언 포함해서 찾는다.
					out_list = ActorManager.Instance.GetAllActorInRange(m_actor, 5f, false, true, Actor.ActorType.Hero | Actor.ActorType.Minion);
					
					foreach (var actor in out_list)
					{
						// 사용한 적 타겟이면 그냥 지나간다.
						if (m_attackedActorList.Contains(actor))
							continue;					
						
						m_sm.SetTarget(actor);
						
						break;
					}
				}				
			
				if (m_sm.m_target == null)
				{
					// 제거
					m_sm.SetState (StateMachine.State.Death);
				}
			}
			else
			{
				// 4명까지 완료했으면 바로 죽는다.
				
				// 제거
				m_sm.SetState (StateMachine.State.Death);
			}
				
		}
		else if (m_lifeTime <= 0)
		{
			// 제거
			m_sm.SetState (StateMachine.State.Death);
		}
	}

	//----------------------------------------
	// 오버라이드
	//----------------------------------------
	public override void Attack()
	{
		Actor target = m_sm.m_target;
		
		CreateDamageParticle ();
		
		// Arriving where a target that is gone was last seen hits nothing.
		if (target == null)
			return;
		
		double damage = m_sm.m_owner.m_mag_att * 0.45;		
		damage += 60 + (m_sm.m_owner.GetSkillLevel(0) - 1) * 25;
		// Each earlier hit removes 10%: the third target, with two hits recorded, takes 80%.
		damage *= (1.0f-(m_attackedActorList.Count * 0.1f));

		target.OnDamage(this.gameObject, 0, damage, 0);
		target.m_buffsInfo.AddBuff(GameServer.BuffsData.Type.KatarinaSkill0, null);
		
		// SFX
		m_sm.m_owner.m_multiSound.Play("skill0_missile_hit", false);
				
		// 타격한 캐릭터 목록에 등록
		m_attackedActorList.Add (target);
	}
}
