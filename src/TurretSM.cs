/// <summary>
/// Ranged-monster state machine whose death step adds a death particle, spawns monster 10100 of the
/// same team where the actor fell, and sets 0.5 s of remaining death time.
/// </summary>
public class TurretSM : RangeMonsterSM
{
    public TurretSM()
    {

    }

    override public void Init()
    {
        base.Init();
    }

    override public void OnEnterDeath()
    {
        base.OnEnterDeath();
        // A missing prefab skips only the particle; the spawn below still happens.
        UnityEngine.Object prefab = UnityEngine.Resources.Load(string.Format("Particle/{0}/death", m_actor.m_resourceName));
        if (prefab != null)
        {
            UnityEngine.GameObject npc = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
            npc.GetComponent<FxMakerParticleAttach>().m_targetRoot = m_actor.gameObject;
        }

        ActorManager.Instance.SpwanMonster(m_actor.m_team, 10100, m_actor.GetPosition());

        m_remainDeathTime = 0.5f;
    }
}
