/*
 * Drives a monster through two AI states on top of its HumanSM: roaming, which walks a NavMesh
 * path back to the home spot captured in Start, and chasing, which re-plans a path to the target
 * on every run update. On AI ticks, both update handlers call CheckArea, which heals the monster,
 * looks for heroes and chooses between attacking, running and giving up. Damage taken while
 * roaming also starts a chase. Every switch goes through SetAIState, which sets up the path and
 * corner index that OnUpdateRun then follows.
 */
using UnityEngine;

public class MonsterAI : AI
{
	//- 집 주변에서 무장 적이 배회하고 있음.
	//- 무장 적이 아군 을 발견하면 적을 추격.
	//- 무장 적이 아군을 놓치면 집 위치로 복귀하고, 기본 자세로 있음.
	//- 체력이 떨어지면 체력 회복, 가까이에 있는 아군을 추격

	enum AIState
	{
		Roaming,
		Chase
	}
	AIState m_aiState;

	HumanSM m_sm;
	NavMeshAgent m_navMeshAgent;
	/// <summary>
	/// Home position: both the return path and the chase leash are measured from it.
	/// </summary>
	Vector3 m_startPos;
	NavMeshPath m_navPath;
	public float m_nearRangeOtherActor = 0.1f;
	/// <summary>
	/// Index of the path corner being walked toward; -1 means the roaming path is finished and the
	/// monster is home.
	/// </summary>
	int m_currentCorner = -1;
	/// <summary>
	/// Both update handlers add to this time, and entering Roaming resets it, so a monster that
	/// just gave up cannot re-engage until m_chaseDelayTime has passed.
	/// </summary>
	private float m_roamingElapsedTime;
	private float m_chaseDelayTime = 2.0f;

	public override void Awake()
	{
		base.Awake();

		m_sm = GetComponent<HumanSM>();
		m_navMeshAgent = GetComponent<NavMeshAgent>();

		m_aiState = AIState.Roaming;
		m_navPath = new NavMeshPath();

		m_roamingElapsedTime = 0.0f;
	}

	public override void Start()
    {
		base.Start();

		m_sm.m_updateEventMap.Add(StateMachine.State.Idle, OnUpdateIdle);
		m_sm.m_updateEventMap.Add(StateMachine.State.Run, OnUpdateRun);
		m_sm.m_onDamage = OnDamage;

		m_startPos = m_actor.GetPosition();
	}

	void OnDamage(Actor attacker, float totalDamage)
	{
		if (m_aiState == AIState.Roaming)
		{
			// AI 상태를 바꿔야함
			m_sm.SetTarget(attacker);
			// The target is set first because SetAIState's Chase branch reads it to plan the path.
			SetAIState(AIState.Chase);
		}
	}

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

	void CheckArea()
	{
		// Each AI tick spent roaming adds 10 HP.
		if (m_aiState == AIState.Roaming)
		{
			// restore HP slowly
			m_actor.IncreaseHP(10);
		}

		Actor targetActor = m_sm.m_target;

		if (targetActor == null || m_aiState == AIState.Roaming)
		{
			Actor findActor =
				ActorManager.Instance.GetActorInRange(
					m_actor,
					m_eyeRange,
					false,
					true,
					Actor.ActorType.Hero);

			if (findActor != null)
			{
				m_sm.SetTarget(findActor);
				SetAIState(AIState.Chase);
			}

		}

		targetActor = m_sm.m_target;
		if (targetActor != null)
		{
			if (targetActor.IsDeath())
			{
				SetAIState(AIState.Roaming);
			}
			else if (IsTargetActorInRange(m_actor.m_att_range))
			{
				// Inside attack range it attacks and returns, skipping the remaining checks for
				// this tick.
				m_sm.Attack(false);
				return;
			}
			else if (IsTargetActorInRange(m_chaseRange) == false)
			{
				SetAIState(AIState.Roaming);
			}
			else if (m_aiState == AIState.Chase)
			{
				if (IsTargetActorInRange(m_nearRangeOtherActor) == false)
				{
					m_sm.SetState(StateMachine.State.Run);
				}
			}
		}
	}

	void OnUpdateIdle(StateMachine.State state)
	{
		m_roamingElapsedTime += m_actor.m_elapsedTime;
		if (IsUpdateAI())
		{
			CheckArea();
		}
	}

	void OnUpdateRun(StateMachine.State state)
	{
		m_roamingElapsedTime += m_actor.m_elapsedTime;
		// With the agent disabled, the whole update is skipped, including the AI tick.
		if (m_navMeshAgent.enabled == false)
		{
			return;
		}
		if (IsUpdateAI())
		{
			CheckArea();
		}
		
		Vector3 currentPos = m_actor.GetPosition();

		if (m_aiState == AIState.Roaming)
		{
			if (m_currentCorner >= 0)
			{
				if (m_currentCorner < m_navPath.corners.Length)
				{
					Vector3 nextPoint = m_navPath.corners[m_currentCorner];
					// A corner counts as reached within 0.1 m; for example, 0.08 m away gives
					// 0.0064 ≤ 0.01, so the next corner is taken.
					if ((nextPoint - currentPos).sqrMagnitude <= 0.1f * 0.1f)		// 10cm == 0.1m
					{
						++m_currentCorner;
					}
				}

				if (m_currentCorner < m_navPath.corners.Length)
				{
					Vector3 nextPoint = m_navPath.corners[m_currentCorner];
					Debug.DrawLine(currentPos, nextPoint, Color.red, 1.0f, false);

					Vector3 moveDirection = nextPoint - currentPos;
					moveDirection.Normalize();
					m_sm.SetMoveDirection(moveDirection);
				}

				if (m_currentCorner >= m_navPath.corners.Length)
				{
					// Past the last corner the index drops to -1, and the next run update switches
					// to Idle.
					m_currentCorner = -1;
				}
			}
			else
			{
				// 집에 도착했음. 기본 상태
				m_sm.SetState(StateMachine.State.Idle);
			}
		}
		else if (m_aiState == AIState.Chase)
		{
			Actor targetActor = m_sm.m_target;

			// 추격 중 타겟이 죽었거나, 배회 반경(추격반경)보다 멀리 떨어지면
			if (targetActor.IsDeath() || ((m_actor.GetPosition() - m_startPos).sqrMagnitude >= m_chaseRange * m_chaseRange))
			{
				SetAIState(AIState.Roaming);
				return;
			}

			m_navMeshAgent.CalculatePath(targetActor.GetPosition(), m_navPath);
			// The path is re-planned toward where the target is now, so the walk restarts at
			// corner 0.
			m_currentCorner = 0;

			if (IsTargetActorInRange(m_nearRangeOtherActor))
			{
				m_sm.SetState(StateMachine.State.Idle);
			}
			else
			{
				// do update pathway!!!
				if (m_currentCorner < m_navPath.corners.Length)
				{
					Vector3 nextPoint = m_navPath.corners[m_currentCorner];
					if ((nextPoint - currentPos).sqrMagnitude <= 0.2f * 0.2f)		// 20cm == 0.2m
					{
						++m_currentCorner;
					}
				}

				if (m_currentCorner < m_navPath.corners.Length)
				{
					Vector3 nextPoint = m_navPath.corners[m_currentCorner];

					Vector3 moveDirection = nextPoint - currentPos;
					moveDirection.Normalize();

					m_sm.SetMoveDirection(moveDirection);
				}
			}
		}
	}

	void SetAIState(AIState aiState)
	{
		if (m_aiState == aiState)
		{
			return;
		}

		if (aiState == AIState.Chase)
		{
			// Chase is refused while m_roamingElapsedTime is under 2 seconds; for example, 1.5 s
			// elapsed leaves the state unchanged.
			if (m_roamingElapsedTime < m_chaseDelayTime)
			{
				return;
			}
		}

		m_aiState = aiState;

		switch (aiState)
		{
		case AIState.Roaming:
			{
				// Dropping the target and planning a path to m_startPos sends the monster home.
				m_sm.SetTarget(null);
				
				m_currentCorner = 0;
				m_navMeshAgent.CalculatePath(m_startPos, m_navPath);
				m_sm.SetState(StateMachine.State.Run);

				m_roamingElapsedTime = 0.0f;
			}
			break;
		case AIState.Chase:
			{
				Actor targetActor = m_sm.m_target;

				m_currentCorner = 0;
				m_navMeshAgent.CalculatePath(targetActor.GetPosition(), m_navPath);
				m_sm.SetState(StateMachine.State.Run);
			}
			break;
		}
	}
}
