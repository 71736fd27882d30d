/*
 * Keeps the scene's list of actors and answers target searches over it. Each search scans every
 * registered actor, filters by team, damageability and type bits, and picks by radius-adjusted
 * distance, facing angle or a hero-first, lowest-hp rule. It also spawns heroes, minion waves and
 * monsters from Resources prefabs, giving each its team and info and calling StageInit. The
 * instance is found in the scene or created on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using GameServer;

public class ActorManager : MonoBehaviour {

	static private ActorManager	m_instance = null;
	/// <summary>
	/// Returns the ActorManager found in the scene, or on first use creates a GameObject carrying
	/// one, and caches it.
	/// </summary>
	static public ActorManager Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = (ActorManager)FindObjectOfType(typeof(ActorManager));
				if(m_instance == null)
				{
					m_instance = new GameObject("ActorManager", typeof(ActorManager)).GetComponent<ActorManager>();
				}
			}

			return m_instance;
		}

	}

	/// <summary>
	/// Every actor passed to RegisterActor, in that order; the search methods scan only this list.
	/// </summary>
	private LinkedList<Actor>	m_actorList;
	private Actor m_controlActor = null;

	void Awake () 
	{
		m_actorList	= new LinkedList<Actor>();
	}
	
	public void RegisterActor(Actor actor)
	{
		m_actorList.AddLast(actor);
	}

	/// <summary>
	/// Unlinks the actor from searches; it is destroyed only when destroy is true and it is not the
	/// control actor, and otherwise it is just deactivated.
	/// </summary>
	public void RemoveActor(Actor actor, bool destroy = false)
	{
		m_actorList.Remove(actor);
		if (destroy == true && m_controlActor != actor)
			GameObject.Destroy (actor.gameObject);
		else
			actor.gameObject.SetActive (false);
	}

	/// <summary>
	/// Returns the live list, not a copy, so changing it while a caller enumerates it makes that
	/// enumeration throw.
	/// </summary>
	public LinkedList<Actor> GetActorList()
	{
		return m_actorList;
	}

	public void SetFrequency(float frequency)
	{
		foreach(Actor actor in m_actorList)
		{
			actor.SetFrequency(frequency);
		}
	}
	
	protected List<Actor> GetTeamActor(int team)
	{
		List<Actor> teamActorList = new List<Actor>();
		
		foreach (Actor actor in m_actorList)
		{
			if (actor.m_team == team) teamActorList.Add(actor);
		}
		
		return teamActorList;
	}
	
	/// <summary>
	/// Here the type must match exactly, unlike the range searches, which test shared bits of a
	/// mask.
	/// </summary>
	public List<Actor> GetTeamActor(int team, Actor.ActorType actorType)
	{
		List<Actor> teamActorList = new List<Actor>();
		
		foreach (Actor actor in m_actorList)
		{
			if ((actor.m_team == team)&&(actor.m_actorType == actorType)) teamActorList.Add(actor);
		}
		
		return teamActorList;
	}

	public Actor GetControlActor()
	{
		return m_controlActor;
	}

	public void SetControlActor(Actor actor)
	{
		m_controlActor = actor;
	}

	/// <summary>
	/// Loads the Hero prefab by its first resource name and, if that fails, retries with the name
	/// GetResourceName gives for an index derived from m_star. Returns null when the prefab has no
	/// Actor; otherwise sets team and info and calls StageInit at the spawn point.
	/// </summary>
	public Actor SpwanHero(Vector3 pos, HeroInfo heroInfo, int team = TeamType.TeamOne)
	{
		string resourceName = string.Format("Hero/{0}", heroInfo.GetResourceName(0));
		Object originalObject = Resources.Load(resourceName);
		if (originalObject == null)
		{
			resourceName = string.Format("Hero/{0}", heroInfo.GetResourceName(0-heroInfo.m_star+1));
			originalObject = Resources.Load (resourceName);
		}

		GameObject spwanObject = (GameObject)Instantiate(originalObject, pos, Quaternion.identity);
		Actor spwanActor = spwanObject.GetComponent<Actor>();
		if (spwanActor == null) return null;
		
		spwanActor.m_team = team;
		spwanActor.SetInfo(heroInfo);
		spwanActor.StageInit(pos);
		
		return spwanActor;
	}
	
	/// <summary>
	/// Returns the nearest qualifying actor other than the finder within range, or null. Distance
	/// is the center distance minus both body radii: centers 5 apart with radii 1 and 2 give 2,
	/// inside range 2 but not 1.5.
	/// </summary>
	public Actor GetActorInRange(Actor finder, float range, bool myTeam, bool possibleDamage = true, Actor.ActorType typeMask = Actor.ActorType.All)
	{
		Actor findActor = null;
		float minDistance = float.MaxValue; 
		float compareRange = range;
		
		foreach (Actor targetActor in m_actorList) 
		{
			if (targetActor == finder) continue;
			// With myTeam false only other teams pass, and unless possibleDamage is false only
			// those whose PossibleDamage(finder) is true; with myTeam true only the finder's team
			// passes and PossibleDamage is not checked.
			if (myTeam == false && possibleDamage == true && targetActor.PossibleDamage(finder) == false) continue;
			if (myTeam == true && finder.m_team != targetActor.m_team) continue;
			if (myTeam == false && finder.m_team == targetActor.m_team) continue;
			// ActorType acts as bit flags: a target passes when its type shares a bit with the
			// mask, and All skips the test.
			if (typeMask != Actor.ActorType.All && (targetActor.m_actorType & typeMask) == 0) continue;
				
			float distance = (finder.GetPosition() - targetActor.GetPosition()).magnitude;
			distance -= finder.GetBodyRadius();
			distance -= targetActor.GetBodyRadius();
			
			if(distance <= compareRange)
			{
				if (distance < minDistance)
				{
					minDistance = distance;
					findActor = targetActor;
				}
			}
		}

		return findActor;
	}
	
	/// <summary>
	/// Chooses by priority, not distance alone: any hero beats any non-hero, among heroes the
	/// lowest hp wins, and among non-heroes the lowest hp wins with equal hp going to the nearer
	/// one. actorType starts as Minion only to mean no hero has been chosen yet.
	/// </summary>
	public Actor GetActorInRangeForHero(Actor finder, float range, bool myTeam, bool possibleDamage = true, Actor.ActorType typeMask = Actor.ActorType.All)
	{
		Actor findActor = null;
		
		float minDistance = float.MaxValue; 
		float compareRange = range;
		
		Actor.ActorType actorType = Actor.ActorType.Minion;
		float minHp = float.MaxValue;
		
		foreach (Actor targetActor in m_actorList) 
		{
			if (targetActor == finder) continue;
			if (myTeam == false && possibleDamage == true && targetActor.PossibleDamage(finder) == false) continue;
			if (myTeam == true && finder.m_team != targetActor.m_team) continue;
			if (myTeam == false && finder.m_team == targetActor.m_team) continue;
			if (typeMask != Actor.ActorType.All && (targetActor.m_actorType & typeMask) == 0) continue;
			
			float distance = (finder.GetPosition() - targetActor.GetPosition()).magnitude;
			distance -= finder.GetBodyRadius();
			distance -= targetActor.GetBodyRadius();

			if (distance <= compareRange) 
			{
				// Example: a minion at 50 hp is taken first, a later hero at 300 hp replaces it,
				// then a hero at 120 hp replaces that; another minion at 10 hp would no longer
				// win. Of heroes with equal hp, the earlier one is kept.
				if ((actorType == Actor.ActorType.Hero && targetActor.m_actorType == Actor.ActorType.Hero && targetActor.m_hp.value < minHp) 
				    || (actorType != Actor.ActorType.Hero && targetActor.m_actorType == Actor.ActorType.Hero)
				    || (actorType != Actor.ActorType.Hero && targetActor.m_actorType != Actor.ActorType.Hero && targetActor.m_hp.value < minHp)
				    || (actorType != Actor.ActorType.Hero && targetActor.m_actorType != Actor.ActorType.Hero && targetActor.m_hp.value == minHp && distance < minDistance) )
				{
					minDistance = distance;
					
					actorType = targetActor.m_actorType;
					minHp = targetActor.m_hp.value;
					
					findActor = targetActor;
				}
			}
		}
		
		return findActor;
	}
	
	/// <summary>
	/// Same priority as the overload above, restricted to targets within angle degrees of the
	/// finder's facing; Vector3.Angle returns 0 to 180, so an angle of 180 accepts every direction.
	/// </summary>
	public Actor GetActorInRangeForHero(Actor finder, float range, float angle, bool myTeam, bool possibleDamage = true, Actor.ActorType typeMask = Actor.ActorType.All)
	{
		Actor findActor = null;
		
		float minDistance = float.MaxValue; 
		float compareRange = range;
		
		Actor.ActorType actorType = Actor.ActorType.Minion;
		float minHp = float.MaxValue;
		
		foreach (Actor targetActor in m_actorList) 
		{
			if (targetActor == finder) continue;
			if (myTeam == false && possibleDamage == true && targetActor.PossibleDamage(finder) == false) continue;
			if (myTeam == true && finder.m_team != targetActor.m_team) continue;
			if (myTeam == false && finder.m_team == targetActor.m_team) continue;
			if (typeMask != Actor.ActorType.All && (targetActor.m_actorType & typeMask) == 0) continue;
				
			float distance = (finder.GetPosition() - targetActor.GetPosition()).magnitude;
			distance -= finder.GetBodyRadius();
			distance -= targetActor.GetBodyRadius();
			
			if(distance <= compareRange)
			{
				var tempAngle = Vector3.Angle(finder.GetDirection(), (targetActor.GetPosition() - finder.GetPosition()));
				if((tempAngle <= angle))
				{
					if ((actorType == Actor.ActorType.Hero && targetActor.m_actorType == Actor.ActorType.Hero && targetActor.m_hp.value < minHp) 
					    || (actorType != Actor.ActorType.Hero && targetActor.m_actorType == Actor.ActorType.Hero)
					    || (actorType != Actor.ActorType.Hero && targetActor.m_actorType != Actor.ActorType.Hero && targetActor.m_hp.value < minHp)
					    || (actorType != Actor.ActorType.Hero && targetActor.m_actorType != Actor.ActorType.Hero && targetActor.m_hp.value == minHp && distance < minDistance) )
					{
						minDistance = distance;
						
						actorType = targetActor.m_actorType;
						minHp = targetActor.m_hp.value;
						
						findActor = targetActor;
					}
				}
			}
		}
		
		return findActor;
	}
	
	/// <summary>
	/// Same filters and distance test as GetActorInRange, but returns all matches in list order, or
	/// an empty list when none qualify.
	/// </summary>
	public List<Actor> GetAllActorInRange(Actor finder, float range, bool myTeam, bool possibleDamage = true, Actor.ActorType typeMask = Actor.ActorType.All)
	{
		List<Actor> targetList = new List<Actor>();
		
		float compareRange = range;
		
		foreach (Actor targetActor in m_actorList) 
		{
			if (targetActor == finder) continue;
			if (myTeam == false && possibleDamage == true && targetActor.PossibleDamage(finder) == false) continue;
			if (myTeam == true && finder.m_team != targetActor.m_team) continue;
			if (myTeam == false && finder.m_team == targetActor.m_team) continue;
			if (typeMask != Actor.ActorType.All && (targetActor.m_actorType & typeMask) == 0) continue;
			
			float distance = (finder.GetPosition() - targetActor.GetPosition()).magnitude;
			distance -= finder.GetBodyRadius();
			distance -= targetActor.GetBodyRadius();
			
			if(distance <= compareRange)
			{
				targetList.Add(targetActor);
			}
		}
		
		return targetList;
	}

	/// <summary>
	/// Within range and cone, picks the target most directly ahead, by smallest angle rather than
	/// distance; on equal angles the earlier actor in the list is kept.
	/// </summary>
	public Actor GetActorInAttackRange(Actor finder, float range, float angle, bool myTeam, bool possibleDamage = true, Actor.ActorType typeMask = Actor.ActorType.All)
	{
		Actor findActor = null;
		
		float minDistance = float.MaxValue; 
		float minAngle = float.MaxValue; 
		float compareRange = range;
		
		foreach (Actor targetActor in m_actorList) 
		{
			if (targetActor == finder) continue;
			if (myTeam == false && possibleDamage == true && targetActor.PossibleDamage(finder) == false) continue;
			if (myTeam == true && finder.m_team != targetActor.m_team) continue;
			if (myTeam == false && finder.m_team == targetActor.m_team) continue;
			if (typeMask != Actor.ActorType.All && (targetActor.m_actorType & typeMask) == 0) continue;
			
			float distance = (finder.GetPosition() - targetActor.GetPosition()).magnitude;
			distance -= finder.GetBodyRadius();
			distance -= targetActor.GetBodyRadius();
			
			if(distance <= compareRange)
			{
				var tempAngle = Vector3.Angle(finder.GetDirection(), (targetActor.GetPosition() - finder.GetPosition()));
				if((tempAngle <= angle) && (tempAngle < minAngle))
				{
					minDistance = distance;
					minAngle = tempAngle;
					
					findActor = targetActor;
				}
			}
		}
		
		return findActor;
	}

	/// <summary>
	/// Spawns one wave: team 0 at (-20, 2, -20) and team 1 at (20, 2, 20), four minions each,
	/// placed 2 units off the corner in four directions. Waves 5, 10 and 20 each add one special
	/// unit per team, so from wave 20 each team gets seven.
	/// </summary>
	public void CreateMinions(int waveNumber)
	{
		// 1, 2 라인 유닛 생성 -------------------------------------------------------------
		
		// 1 라인 유닛 생성
		Vector3 startingPos = new Vector3(-20, 2, -20);
		CreateMinion(TeamType.TeamOne, 10000, startingPos, new Vector3(2, 0, 0));
		CreateMinion(TeamType.TeamOne, 10000, startingPos, new Vector3(0, 0, 2));
		CreateMinion(TeamType.TeamOne, 10001, startingPos, new Vector3(0, 0, -2));
		CreateMinion(TeamType.TeamOne, 10001, startingPos, new Vector3(-2, 0, 0));
		
		// 2 라인 유닛 생성
		startingPos = new Vector3(20, 2, 20);
		CreateMinion(TeamType.TeamTwo, 10010, startingPos, new Vector3(-2, 0, 0));
		CreateMinion(TeamType.TeamTwo, 10010, startingPos, new Vector3(0, 0, -2));
		CreateMinion(TeamType.TeamTwo, 10011, startingPos, new Vector3(0, 0, 2));
		CreateMinion(TeamType.TeamTwo, 10011, startingPos, new Vector3(2, 0, 0));

		// Special Unit -------------------------------------------------------------
		
		if (waveNumber >= 5)
		{
			startingPos = new Vector3(-20, 2, -20);
			CreateMinion(TeamType.TeamOne, 10002, startingPos, new Vector3(-4, 0, -0));		
			startingPos = new Vector3(20, 2, 20);
			CreateMinion(TeamType.TeamTwo, 10012, startingPos, new Vector3(4, 0, 0));			
		}

		if (waveNumber >= 10)
		{
			startingPos = new Vector3(-20, 2, -20);
			CreateMinion(TeamType.TeamOne, 10002, startingPos, new Vector3(-0, 0, -4));
			startingPos = new Vector3(20, 2, 20);
			CreateMinion(TeamType.TeamTwo, 10012, startingPos, new Vector3(0, 0, 4));
		}

		if (waveNumber >= 20)
		{
			startingPos = new Vector3(-20, 2, -20);
			CreateMinion(TeamType.TeamOne, 10002, startingPos, new Vector3(-5, 0, -3));
			startingPos = new Vector3(20, 2, 20);
			CreateMinion(TeamType.TeamTwo, 10012, startingPos, new Vector3(3, 0, 5));
		}
	}

	/// <summary>
	/// Spawns at pos plus offset but passes plain pos to StageInit; the same offset is stored in
	/// MinionAI.m_wayPointOffset. The prefab path is Minion/ plus the hero data's resource name.
	/// </summary>
	private void CreateMinion(int team, ushort heroID, Vector3 pos, Vector3 offset)
	{
		HeroData heroData = ServerData.Instance.m_herosData.GetData(heroID); 
		
		HeroInfo heroInfo = new HeroInfo();
		// waveNumber never reaches this call; only which units spawn depends on the wave.
		heroInfo.SetInfo(heroID, 1, 0, 0, 0); 
		
		string resourceName = string.Format("Minion/{0}", heroData.m_resource_name);
		Object originalObject = Resources.Load (resourceName);
		GameObject spwanObject = (GameObject)Instantiate(originalObject, pos + offset, Quaternion.identity);
		
		MinionAI minionAI = spwanObject.GetComponent<MinionAI>();
		minionAI.m_wayPointOffset = offset;

		Actor spwanActor = spwanObject.GetComponent<Actor>();
		
		if (spwanActor == null) return;

		spwanActor.m_team = team;
		spwanActor.SetInfo(heroInfo);
		spwanActor.StageInit(pos);
	}

	/// <summary>
	/// Spawns at a fixed point on team 2, which neither minion side uses, so other-team searches
	/// from teams 0 and 1 can both include it.
	/// </summary>
	public void SpwanMonster(ushort heroID)
	{
		Vector3 pos = new Vector3(-7, 2, 7);

		HeroData heroData = ServerData.Instance.m_herosData.GetData(heroID); 
		
		HeroInfo heroInfo = new HeroInfo();
		heroInfo.SetInfo(heroID, 1, 0, 0, 0); 

		string resourceName = string.Format("Monster/{0}", heroData.m_resource_name);
		Object originalObject = Resources.Load(resourceName);
		
		GameObject spwanObject = (GameObject)Instantiate(originalObject, pos, Quaternion.identity);
		Actor spwanActor = spwanObject.GetComponent<Actor>();

		if (spwanActor == null) return;

		spwanActor.m_team = TeamType.Neutral;
		spwanActor.SetInfo(heroInfo);
		spwanActor.StageInit(pos);
	}
	
	/// <summary>
	/// Same as the overload above, with the team and position chosen by the caller.
	/// </summary>
	public void SpwanMonster(int team, ushort heroID, Vector3 pos)
	{
		HeroData heroData = ServerData.Instance.m_herosData.GetData(heroID); 
		
		HeroInfo heroInfo = new HeroInfo();
		heroInfo.SetInfo(heroID, 1, 0, 0, 0); 
		
		string resourceName = string.Format("Monster/{0}", heroData.m_resource_name);
		Object originalObject = Resources.Load(resourceName);
		
		GameObject spwanObject = (GameObject)Instantiate(originalObject, pos, Quaternion.identity);
		Actor spwanActor = spwanObject.GetComponent<Actor>();
		
		if (spwanActor == null) return;
		
		spwanActor.m_team = team;
		spwanActor.SetInfo(heroInfo);
		spwanActor.StageInit(pos);
	}
}
