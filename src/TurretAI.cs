/*
 * Keeps a turret idle in place and, on each AI tick, picks a target and attacks it while it stays
 * within attack range.
 */
using UnityEngine;

public class TurretAI : AI
{
	HumanSM m_sm;

	public override void Awake()
	{
		base.Awake();
		m_sm = GetComponent<HumanSM>();
	}

	public override void Start()
    {
		base.Start();

		m_sm.SetState(StateMachine.State.Idle);
		m_sm.m_updateEventMap.Add(StateMachine.State.Idle, OnUpdateIdle);
	}

	/// <summary>
	/// Returns false when there is no target, so the attack check below simply clears the null
	/// target again.
	/// </summary>
	bool IsTargetActorInRange(float range)
	{
		Actor targetActor = m_sm.m_target;
		if (targetActor == null)
		{
			return false;
		}

		// max distance between two spheres == distanceBetweenTwoCenter - radius1 - radius2
		float maxDistFromMinion = (targetActor.GetPosition() - m_actor.GetPosition()).magnitude;
		maxDistFromMinion -= targetActor.GetBodyRadius();
		maxDistFromMinion -= m_actor.GetBodyRadius();

		if (maxDistFromMinion <= range)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	void OnUpdateIdle(StateMachine.State state)
	{
		if (IsUpdateAI() == false)
		{
			return;
		}
		Actor targetActor = m_sm.m_target;

		if (targetActor == null)
		{
			// Minions in m_eyeRange are preferred; heroes are searched only when no minion is
			// found.
			Actor findActor = ActorManager.Instance.GetActorInRange(m_actor, m_eyeRange, false, true, Actor.ActorType.Minion);

			if (findActor != null)
			{
				m_sm.SetTarget(findActor);
			}
			else
			{
				findActor = ActorManager.Instance.GetActorInRange(m_actor, m_eyeRange, false, true, Actor.ActorType.Hero);
				if (findActor != null)
				{
					m_sm.SetTarget(findActor);
				}
			}
			
		}

		// A target outside m_att_range is dropped straight away, even one just found in eye range,
		// so the next tick searches again.
		if (IsTargetActorInRange(m_actor.m_att_range))
		{
			m_sm.Attack(true);
		}
		else
		{
			m_sm.SetTarget(null);
		}

		
	}
}
