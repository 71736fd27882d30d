/*
 * Deals mixed physical and magic damage to a homing missile's target, then triggers the owner's
 * Skill0AdditionalDamage on it.
 */
using UnityEngine;

/// <summary>
/// 스킬3 미사일
/// </summary>
public class KatarinaSkill3MissileAI : TargetMissileAI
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
	public override void Attack()
	{
		Actor target = m_sm.m_target;
		
		CreateDamageParticle ();
		
		// Example at level 1 with 100 physical and 100 magic attack: 37.5 physical and 25 + 35 =
		// 60 magic.
		double pdamage = m_sm.m_owner.m_phy_att * 0.375;
		double mdamage = m_sm.m_owner.m_mag_att * 0.25;		
		mdamage += 35d + (m_sm.m_owner.GetSkillLevel(3) - 1) * 20d;
	
		target.OnDamage(this.gameObject, pdamage, mdamage, 0);
		
		// 추가 타격
		((KatarinaSM)m_sm.m_owner.m_stateMachine).Skill0AdditionalDamage(target);
		
		// SFX		
		m_sm.m_owner.m_multiSound.Play("hit2", false);		
	}
}
