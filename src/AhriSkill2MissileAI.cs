/*
 * Deals magic damage and the AhriSkill2 buff to the first actor found in range of a non-targeted
 * missile.
 */
using UnityEngine;

/// <summary>
/// 스킬2 미사일
/// </summary>
public class AhriSkill2MissileAI : NonTargetMissileAI
{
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
	public override bool Attack()
	{	
		// 비타겟형 미사일은 최초 충돌된 대상을 대상으로 투사체를 발사한다.
		Actor actor = ActorManager.Instance.GetActorInRange(m_actor, m_attackRange, false, true, Actor.ActorType.Hero | Actor.ActorType.Minion | Actor.ActorType.Monster); 
		// Returning false reports that nothing was hit on this check.
		if (actor == null)
			return false;

		// Example: magic attack 200 at level 1 gives 70 + 60 = 130.
		double damage = m_sm.m_owner.m_mag_att * 0.35;
		damage += 60d + (m_sm.m_owner.GetSkillLevel(2) - 1) * 30d;
		
		actor.OnDamage(this.gameObject, 0, damage, 0);		
		// The owner is passed as the buff's source.
		actor.m_buffsInfo.AddBuff(GameServer.BuffsData.Type.AhriSkill2, m_sm.m_owner);	
		
		CreateDamageParticle(actor.GetCenterPosition(), m_damageParticleName);
		m_sm.m_owner.m_multiSound.Play(m_damageSoundName, false);
		
		return true;
	}	
}
