/*
 * Moves a minion either along a fixed waypoint route or after a chosen target. Start picks the
 * route by team and registers OnUpdateIdle and OnUpdateRun in the state machine's per-state update
 * map, so all steering runs from those callbacks. CheckArea, gated by IsUpdateAI, picks a target
 * (minions before heroes) and decides whether to attack, run or give up. SetAIState recomputes the
 * shared m_navPath on every mode change, and the run callback steers toward its corners one at a
 * time through m_currentCorner.
 */
using UnityEngine;

// AI for minion
public class MinionAI : AI
{
    private enum AIState
	{
		Roaming = 0,
        Chase
	}

    /// <summary>
    /// Gap, after the body-radius adjustment in IsTargetActorInRange, at which the minion counts as
    /// touching its target and stops running.
    /// </summary>
    private const float m_nearRangeOtherActor = 0.3f;
	private Vector3[] m_wayPoints;
	private int m_currentWayPoint = 0;
    /// <summary>
    /// -1 means the path to the current waypoint must be calculated before steering; any other
    /// value indexes m_navPath.corners.
    /// </summary>
    private int m_currentCorner = -1;
	private AIState m_aiState = AIState.Roaming;
    private HumanSM m_sm;
    private NavMeshAgent m_navMeshAgent;
    /// <summary>
    /// Where the current chase began; the chase is dropped once the minion itself is m_chaseRange
    /// or more from this point.
    /// </summary>
    private Vector3 m_chaseStartPos;
    [System.NonSerialized]
	public Vector3 m_wayPointOffset = Vector3.zero;
    private NavMeshPath m_navPath;

	public override void Awake()
	{
		base.Awake();

        m_sm = GetComponent<HumanSM>();
        m_navMeshAgent = GetComponent<NavMeshAgent>();
        m_currentWayPoint = 0;
		m_currentCorner = -1;
		m_aiState = AIState.Roaming;
        // A single path object is reused by every CalculatePath call here.
        m_navPath = new NavMeshPath();
	}

    public override void Start()
    {
        base.Start();

        // add waypoints
        if (m_actor.m_team == TeamType.TeamOne)
        {
            m_wayPoints = new Vector3[]
            {
                new Vector3(0.0f, 2.0f, 0.0f),
                new Vector3(10.0f, 2.0f, 10.0f),
                new Vector3(20.0f, 2.0f, 20.0f),
                new Vector3(30.0f, 4.0f, 30.0f),
                new Vector3(40.0f, 4.0f, 40.0f)
            };
        }
        else
        {
            m_wayPoints = new Vector3[]
            {
                new Vector3(0.0f, 2.0f, 0.0f),
                new Vector3(-10.0f, 2.0f, -10.0f),
                new Vector3(-20.0f, 2.0f, -20.0f),
                new Vector3(-30.0f, 4.0f, -30.0f),
                new Vector3(-40.0f, 4.0f, -40.0f)
            };
        }

        m_sm.m_updateEventMap.Add(StateMachine.State.Idle, OnUpdateIdle);
        m_sm.m_updateEventMap.Add(StateMachine.State.Run, OnUpdateRun);
    }

    private bool IsTargetActorInRange(float range)
    {
        Actor targetActor = m_sm.m_target;
        if (targetActor == null)
        	return false;

        // The radii are subtracted from the distance. Example: centres 3 apart, radii 0.5 each,
        // gives 3 - 0.5 - 0.5 = 2, which is within a range of 2.
        float dist = (targetActor.GetPosition() - m_actor.GetPosition()).magnitude;
        dist -= targetActor.GetBodyRadius();
        dist -= m_actor.GetBodyRadius();
        
        if (dist <= range)
        	return true;

        return false;
    }

    private void CheckArea()
    {
        Actor targetActor = m_sm.m_target;
        if (targetActor == null)
        {
            // Heroes are searched only when no minion is within eye range.
            Actor enemyActor = ActorManager.Instance.GetActorInRange(this.m_actor, this.m_eyeRange, false, true, Actor.ActorType.Minion);
            if (enemyActor != null)
            {
                m_sm.SetTarget(enemyActor);
                SetAIState(AIState.Chase);
            }
            else
            {
                enemyActor = ActorManager.Instance.GetActorInRange(this.m_actor, this.m_eyeRange, false, true, Actor.ActorType.Hero);
                if (enemyActor != null)
                {
                    m_sm.SetTarget(enemyActor);
                    SetAIState(AIState.Chase);
                }
            }
        }

        // Read again because the search above may have just set a target.
        targetActor = m_sm.m_target;
        if (null != targetActor)
        {
            if (targetActor.IsDeath())
            {
                SetAIState(AIState.Roaming);
            }
            else
            {
            	// Attack range wins; outside the chase range the target is dropped; between the
            	// two the minion runs unless already within touching distance.
            	if (IsTargetActorInRange(m_actor.m_att_range))
            	{
                    m_sm.Attack(false);
                }
                else
                {
                    if (!IsTargetActorInRange(m_chaseRange))
                    {
                        SetAIState(AIState.Roaming);
                    }
                    else
                    {
                        if (!IsTargetActorInRange(m_nearRangeOtherActor))
                        {
                            m_sm.SetState(StateMachine.State.Run);
                        }
                    }
                }
            }
        }
    }

	private void OnUpdateIdle(StateMachine.State state)
	{
        if (m_aiState == AIState.Roaming)
        {
            // Once the route is finished the minion stays idle, and only CheckArea can send it
            // running again.
            if (m_currentWayPoint < m_wayPoints.Length)
            {
                // move to next point
                m_sm.SetState(StateMachine.State.Run);
            }
        }

        if (IsUpdateAI())
            CheckArea();
	}

    private void OnUpdateRun(StateMachine.State state)
    {
        // While the agent is disabled, neither steering nor the target checks run.
        if (!m_navMeshAgent.enabled)
            return;

        if (IsUpdateAI())
            CheckArea();

        Vector3 position = m_actor.GetPosition();

        // A corner counts as reached within 0.2 units; the range is squared so it can be compared
        // with sqrMagnitude.
        const float nearRange = 0.2f;
        const float nearSqrRange = nearRange * nearRange;

        if (m_aiState == AIState.Roaming)
        {
            if (m_currentWayPoint < m_wayPoints.Length)
            {
                // move to next point
                if (m_currentCorner == -1)
                    ReCaculatePath();

                // At most one corner is passed per frame, and steering then aims at the next one.
                if (m_currentCorner < m_navPath.corners.Length)
                {
                    Vector3 cornerPoint = m_navPath.corners[m_currentCorner];
                    if ((cornerPoint - position).sqrMagnitude <= nearSqrRange)
                    {
                        m_currentCorner++;
                    }
                }

                if (m_currentCorner < m_navPath.corners.Length)
                {
                    Vector3 cornerPoint = m_navPath.corners[m_currentCorner];
                    Vector3 direction = cornerPoint - position;
                    direction.Normalize();
                    m_sm.SetMoveDirection(direction);
                }

                // An empty corner array also reaches this point, so that waypoint is skipped and
                // the next one gets a new path.
                if (m_currentCorner >= m_navPath.corners.Length)
                {
                    m_currentWayPoint++;
                    m_currentCorner = -1;
                }
            }
            else
            {
                m_sm.SetState(StateMachine.State.Idle);
            }
        }
        else
        {
            if (m_aiState == AIState.Chase)
            {
                Actor targetActor = m_sm.m_target;
                // The distance checked is the minion's own from the chase start, not the target's.
                if (targetActor.IsDeath() || (m_actor.GetPosition() - m_chaseStartPos).sqrMagnitude >= m_chaseRange * m_chaseRange)
                {
                    SetAIState(AIState.Roaming);
                }
                else
                {
                    // The path is rebuilt every frame so it follows a moving target; the first
                    // corner is the path's start near the minion, so the check below usually moves
                    // past it.
                    m_navMeshAgent.CalculatePath(targetActor.GetPosition(), m_navPath);
                    m_currentCorner = 0;

                    if (IsTargetActorInRange(m_nearRangeOtherActor))
                    {
                       m_sm.SetState(StateMachine.State.Idle);
                    }
                    else
                    {
                        if (m_currentCorner < m_navPath.corners.Length)
                        {
                            Vector3 cornerPoint = m_navPath.corners[m_currentCorner];
                            if ((cornerPoint - position).sqrMagnitude <= nearSqrRange)
                            {
                                m_currentCorner++;
                            }
                        }

                        if (m_currentCorner < m_navPath.corners.Length)
                        {
                            Vector3 cornerPoint = m_navPath.corners[m_currentCorner];
                            Vector3 direction = cornerPoint - position;
                            direction.Normalize();
                            m_sm.SetMoveDirection(direction);
                        }
                    }
                }
            }
        }
    }

    private void ReCaculatePath()
    {
        // Reset before calculating so steering begins at the new path's first corner.
        m_currentCorner = 0;
        m_navMeshAgent.CalculatePath(GetCurrentWayPoint(), m_navPath);
    }

    private void SetAIState(AIState aiState)
    {
        // Repeat requests are ignored, so the path is not recalculated and the chase start is not
        // moved every time CheckArea asks for the same mode again.
        if (m_aiState == aiState)
            return;

        m_aiState = aiState;

        switch (aiState)
        {
            case AIState.Roaming:
                // Clearing the target lets CheckArea search afresh; the route resumes toward the
                // same waypoint index from wherever the chase ended.
                m_sm.SetTarget(null);
                if (m_currentWayPoint < m_wayPoints.Length)
                    ReCaculatePath();
                break;
            case AIState.Chase:
                {
                    Actor targetActor = m_sm.m_target;
                    Vector3 position = m_actor.GetPosition();

                    // The start moves only when the minion is at least 2 units from the old one. A
                    // new chase begun 1.5 units away keeps the old start, so it shares that
                    // start's range.
                    if ((position - m_chaseStartPos).sqrMagnitude >= (2.0f * 2.0f))
                    {
                        m_chaseStartPos = position;
                    }

                    m_navMeshAgent.CalculatePath(targetActor.GetPosition(), m_navPath);
                    m_currentCorner = 0;
                }
                break;
            default:
                break;
        }
    }

    private Vector3 GetCurrentWayPoint()
    {
        // Called only while m_currentWayPoint is below m_wayPoints.Length; the offset applies to
        // either team's route.
        return m_wayPoints[m_currentWayPoint] + m_wayPointOffset;
    }
}
