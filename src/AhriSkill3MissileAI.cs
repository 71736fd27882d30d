/*
 * Deals heavy magic damage to a homing missile's target and plays the critical hit sound.
 */
using UnityEngine;

/// <summary>
/// 스킬3 미사일
/// </summary>
public class AhriSkill3MissileAI : TargetMissileAI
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
		
		// Scales with GetSkillLevel(3): magic attack 100 at level 1 gives 60 + 140 = 200.
		double damage = m_sm.m_owner.m_mag_att * 0.6;		
		damage += 140d + (m_sm.m_owner.GetSkillLevel(3) - 1) * 80d;
	
		target.OnDamage(this.gameObject, 0, damage, 0);

		// SFX		
		m_sm.m_owner.m_multiSound.Play("critical_hit", false);
	}
}
