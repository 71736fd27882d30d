/*
 * Deals physical damage to every actor a pass-through missile touches, and the first actor it ever
 * hits takes more.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameServer;

/// <summary>
/// 스킬0 미사일
/// </summary>
public class ZedSkill0MissileAI : ThruMissileAI
{
	/// <summary>
	/// Once any actor is hit this stays false for the rest of the missile's flight, so only one
	/// actor gets the first-hit damage.
	/// </summary>
	private bool firstAttack = true;
	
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
    }

	//----------------------------------------
	// 오버라이드
	//----------------------------------------
	public override void Attack()
	{
		double damage_first = m_sm.m_owner.m_phy_att * 1.0; // 최초 피해
		double damage = m_sm.m_owner.m_phy_att * 0.6; // 다음 타겟 피해
		// Example: physical attack 100 at level 1 gives 100 + 75 = 175 for the first hit, then 60
		// + 45 = 105.
		damage_first += 75 + (m_sm.m_owner.GetSkillLevel(0)-1) * 40;
		damage += 45 + (m_sm.m_owner.GetSkillLevel(0)-1) * 24;
		
		List<Actor> actor_list = ActorManager.Instance.GetAllActorInRange(m_actor, m_attackRange, false, true, Actor.ActorType.Hero | Actor.ActorType.Minion | Actor.ActorType.Monster);
		
		foreach (Actor actor in actor_list)
		{			
			// Each actor is damaged once per missile, since it is recorded right after its hit.
			if (m_attackedList.Contains(actor)) // 이미 공격 당했으면 패스
				continue;
			
			// 최초 타격이면 최초 타격 피해
			if (firstAttack)
			{
				firstAttack = false;
				actor.OnDamage(this.gameObject, damage_first, 0, 0);
			}
			else
			{
				actor.OnDamage(this.gameObject, damage, 0, 0);
			}
			
			// 타격한 캐릭터 목록에 등록
			m_attackedList.AddFirst(actor); // 가장 먼저 타격 대상에 등록			
			
			// 타격 이펙트 효과
			CreateDamageParticle(actor.GetCenterPosition(), m_damageParticleName);
			m_sm.m_owner.m_multiSound.Play(m_damageSoundName, false);
		}
	}	
}
