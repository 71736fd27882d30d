/*
 * A fighter on the battlefield: a hero, minion, monster, turret or missile. SetInfo takes its
 * abilities from the hero data, grown by level and by the equipped items, and gives it the state
 * machine and AI its kind needs. Every frame it regenerates, runs its buffs and its state machine
 * on its own clock, which SetFrequency slows or stops.
 *
 * Damage is cut by the matching defence (100 / (100 + defence)); an actor whose hp reaches zero
 * dies and pays its killer: money, game points and experience, by kind. The stage's figures are
 * counted on the player's hero: points, minions last hit, attack damage dealt and kiting. The
 * camera shakes when the player's hero is hit. An actor placed in a scene (m_heroID) sets itself up
 * where it stands. Every actor but a missile gets an HP bar when it enters the stage.
 */
using System;
using GameServer;
using UnityEngine;
using VallaDor;

public class Actor : MonoBehaviour
{
    [Flags]
    public enum ActorType
    {
        None = 0,
        Hero = 1,
        Minion = 2,
        Monster = 4,
        Turret = 8,
        Missile = 16,
        All = Hero | Minion | Monster | Turret | Missile,
    }

    public const byte m_maxLevel = 18;

    public int m_team;
    /// <summary>Set on an actor placed in a scene, such as a turret, which sets itself up from it.</summary>
    public ushort m_heroID;
    public ActorType m_actorType { get; protected set; }
    public string m_resourceName { get; protected set; }
    public StateMachine m_stateMachine { get; protected set; }
    public ActorBuffsInfo m_buffsInfo { get; protected set; }
    public ActorAniEvent m_actorAniEvent { get; protected set; }
    public MultiSound m_multiSound { get; protected set; }
    public GameItems m_gameItems { get; protected set; }
    /// <summary>A hero's in-battle income: it grows every second, buys money levels and the bomb.</summary>
    public BattleServer.GamePlayerInfo m_gamePlayerInfo { get; protected set; }

    public SecureFloat m_hp { get; protected set; }
    public int m_max_hp { get; protected set; }
    public float m_mp;
    public float m_max_mp { get; protected set; }
    public float m_hp_regen { get; protected set; }
    public float m_mp_regen { get; protected set; }
    public float m_phy_att { get; protected set; }
    public float m_mag_att { get; protected set; }
    public float m_phy_def { get; protected set; }
    public float m_mag_def { get; protected set; }
    public float m_att_range { get; protected set; }
    public float m_att_speed { get; protected set; }
    public float m_moveSpeed;

    public SecureByte m_level { get; protected set; }
    public SecureUInt32 m_experience { get; protected set; }
    public SecureInt32 m_money { get; protected set; }
    public SecureUInt32 m_game_point { get; protected set; }
    public SecureUInt32 m_minion_count { get; protected set; }
    public SecureUInt32 m_total_attack_damage { get; protected set; }
    public SecureUInt32 m_kiting { get; protected set; }

    /// <summary>This frame's time on the actor's own clock.</summary>
    public float m_elapsedTime { get; protected set; }

    HeroInfo m_heroInfo;
    float m_frequency = 1f;

    void Awake()
    {
        m_buffsInfo = new ActorBuffsInfo(this);
        m_actorAniEvent = new ActorAniEvent();
        m_gameItems = new GameItems();
        m_gamePlayerInfo = new BattleServer.GamePlayerInfo();
        m_hp = new SecureFloat();
        m_level = new SecureByte();
        m_experience = new SecureUInt32();
        m_money = new SecureInt32();
        m_game_point = new SecureUInt32();
        m_minion_count = new SecureUInt32();
        m_total_attack_damage = new SecureUInt32();
        m_kiting = new SecureUInt32();
        m_level.value = 1;
    }

    void Start()
    {
        if (m_heroID != 0 && m_heroInfo == null)
        {
            HeroInfo heroInfo = new HeroInfo();
            heroInfo.SetInfo(m_heroID, 1, 0, 0, 1);
            SetInfo(heroInfo);
            StageInit(transform.position);
        }
    }

    void Update()
    {
        m_elapsedTime = Time.deltaTime * m_frequency;
        if (m_elapsedTime <= 0f || m_stateMachine == null)
            return;

        if (m_actorType == ActorType.Hero)
            m_gamePlayerInfo.Update(m_elapsedTime, Time.time);

        if (IsLive())
        {
            IncreaseHP(m_hp_regen / 5f * m_elapsedTime);
            m_mp = Mathf.Min(m_max_mp, m_mp + m_mp_regen / 5f * m_elapsedTime);
        }

        m_buffsInfo.OnUpdate(m_elapsedTime);
        m_stateMachine.OnUpdate();
    }

    //
    // setting up
    //

    public void SetInfo(HeroInfo heroInfo)
    {
        m_heroInfo = heroInfo;
        HeroData heroData = heroInfo.m_heroData;
        m_resourceName = heroData.m_resource_name;
        m_multiSound = new MultiSound(m_resourceName);

        switch (heroData.m_use_type)
        {
            case HeroData.UseType.Hero: m_actorType = ActorType.Hero; break;
            case HeroData.UseType.Minion: m_actorType = ActorType.Minion; break;
            case HeroData.UseType.Monster: m_actorType = ActorType.Monster; break;
            case HeroData.UseType.Turret: m_actorType = ActorType.Turret; break;
        }

        RefreshAbility();
        m_hp.value = m_max_hp;
        m_mp = m_max_mp;

        m_stateMachine = GetComponent<StateMachine>();
        if (m_stateMachine == null)
        {
            m_stateMachine = (StateMachine)gameObject.AddComponent(GetStateMachineType(heroData));
        }

        if (m_actorType == ActorType.Monster && GetComponent<MonsterAI>() == null)
            gameObject.AddComponent<MonsterAI>();
        if (m_actorType == ActorType.Turret && GetComponent<TurretAI>() == null)
            gameObject.AddComponent<TurretAI>();

        m_stateMachine.Init();
    }

    Type GetStateMachineType(HeroData heroData)
    {
        switch (heroData.m_use_type)
        {
            case HeroData.UseType.Turret:
                return typeof(TurretSM);
            case HeroData.UseType.Hero:
                return Type.GetType(heroData.m_resource_name + "SM") ?? typeof(HumanSM);
        }
        return heroData.m_ability.m_att_range > 3f ? typeof(RangeMonsterSM) : typeof(HumanSM);
    }

    /// <summary>Base ability, plus its growth for each level past the first, plus the equipped items.</summary>
    void RefreshAbility()
    {
        HeroAbilityData ability = m_heroInfo.m_heroData.m_ability;
        int grow = m_level.value - 1;

        int itemHp = 0, itemPhyAtt = 0, itemMagAtt = 0, itemPhyDef = 0;
        foreach (HeroInfo.Equip equip in m_heroInfo.m_equips)
        {
            if (equip.IsEmpty())
                continue;
            itemHp += equip.m_itemData.m_hp;
            itemPhyAtt += equip.m_itemData.m_phy_att;
            itemMagAtt += equip.m_itemData.m_mag_att;
            itemPhyDef += equip.m_itemData.m_phy_def;
        }

        m_max_hp = (int)(ability.m_max_hp + ability.m_max_hp_factor * grow) + itemHp;
        m_max_mp = ability.m_max_mp + ability.m_max_mp_factor * grow;
        m_hp_regen = ability.m_hp_regen + ability.m_hp_regen_factor * grow;
        m_mp_regen = ability.m_mp_regen + ability.m_mp_regen_factor * grow;
        m_phy_att = ability.m_att_damage + ability.m_att_damage_factor * grow + itemPhyAtt;
        m_mag_att = itemMagAtt;
        m_phy_def = ability.m_phy_def + ability.m_phy_def_factor * grow + itemPhyDef;
        m_mag_def = ability.m_mag_def + ability.m_mag_def_factor * grow;
        m_att_range = ability.m_att_range;
        m_att_speed = ability.m_att_speed * (1f + ability.m_att_speed_factor / 100f * grow);
        m_moveSpeed = ability.m_move_speed;

        foreach (GameItemInfo item in m_gameItems.GetList())
        {
            if (item == null)
                continue;
            GameItemData data = item.m_itemData;
            m_max_hp += data.m_hp;
            m_max_mp += data.m_mp;
            m_hp_regen += data.m_hp_regen;
            m_mp_regen += data.m_mp_regen;
            m_phy_att += data.m_phy_att;
            m_mag_att += data.m_mag_att;
            m_phy_def += data.m_phy_def;
            m_mag_def += data.m_mag_def;
            m_att_speed *= 1f + data.m_att_speed_percent;
            m_moveSpeed *= 1f + data.m_move_speed;
        }
    }

    /// <summary>Buys an item of the shop with the actor's money, and takes on its abilities.</summary>
    public bool BuyGameItem(ushort itemID)
    {
        GameItemData data = ServerData.Instance.m_gameItemsData.GetData(itemID);
        if (data == null || m_money.value < data.m_price)
            return false;

        if (m_gameItems.Insert(itemID, 1) == false)
            return false;

        m_money.value -= data.m_price;
        int prevMaxHp = m_max_hp;
        RefreshAbility();
        IncreaseHP(m_max_hp - prevMaxHp);
        return true;
    }

    public void StageInit(Vector3 pos)
    {
        transform.position = pos;
        m_stateMachine.SetState(StateMachine.State.Idle);
        ActorManager.Instance.RegisterActor(this);

        if (m_actorType != ActorType.Missile)
        {
            GameObject hud = (GameObject)Instantiate(Resources.Load("UI/HudHP"));
            hud.GetComponent<UIHudHP>().SetTarget(this);
        }
    }

    public HeroInfo GetHeroInfo()
    {
        return m_heroInfo;
    }

    public HumanSM GetHumanSM()
    {
        return m_stateMachine as HumanSM;
    }

    public void SetFrequency(float frequency)
    {
        m_frequency = frequency;
    }

    public void SetAnimation(string name)
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
            animator.Play(name);
    }

    //
    // where it stands
    //

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public Vector3 GetCenterPosition()
    {
        return transform.position + new Vector3(0, GetBodyRadius(), 0);
    }

    public Vector3 GetDirection()
    {
        HumanSM sm = GetHumanSM();
        return sm != null ? sm.m_direction : transform.forward;
    }

    public float GetBodyRadius()
    {
        switch (m_actorType)
        {
            case ActorType.Minion: return 0.4f;
            case ActorType.Monster: return 1.0f;
            case ActorType.Turret: return 1.5f;
            case ActorType.Missile: return 0.2f;
        }
        return 0.5f;
    }

    public bool IsMyTeam()
    {
        return m_team == TeamType.TeamOne;
    }

    //
    // life and death
    //

    public bool IsLive()
    {
        return m_hp.value > 0f && m_stateMachine != null && m_stateMachine.m_state != StateMachine.State.Death;
    }

    public bool IsDeath()
    {
        return IsLive() == false;
    }

    /// <summary>Whether finder may damage this actor: a live one that is not a missile.</summary>
    public bool PossibleDamage(Actor finder)
    {
        return IsLive() && m_actorType != ActorType.Missile && gameObject.activeInHierarchy;
    }

    public void IncreaseHP(float hp)
    {
        m_hp.value = Mathf.Min(m_max_hp, m_hp.value + hp);
    }

    public float GetAttackCoolTimeRate()
    {
        HumanSM sm = GetHumanSM();
        return sm != null ? sm.GetAttackCoolTimeRate() : 0f;
    }

    /// <summary>A basic attack: the attacker's physical attack, plus whatever extra is given.</summary>
    public void OnAttackDamage(GameObject attackObject, double phyDamage, double magDamage, double damage)
    {
        Actor attacker = attackObject.GetComponent<Actor>();
        OnDamage(attackObject, phyDamage + attacker.m_phy_att, magDamage, damage);
    }

    public void OnDamage(GameObject attackObject, double phyDamage, double magDamage, double damage)
    {
        if (IsDeath())
            return;

        Actor attacker = attackObject != null ? attackObject.GetComponent<Actor>() : null;
        if (attacker != null && attacker.m_actorType == ActorType.Missile && attacker.m_stateMachine.m_owner != null)
            attacker = attacker.m_stateMachine.m_owner;

        float total = (float)(phyDamage * 100 / (100 + Math.Max(0f, m_phy_def)) + magDamage * 100 / (100 + Math.Max(0f, m_mag_def)) + damage);
        m_hp.value = Math.Max(0f, m_hp.value - total);

        if (attacker != null && attacker.m_actorType == ActorType.Hero)
            attacker.m_total_attack_damage.value += (uint)total;

        ActorBuffInfo slash = m_buffsInfo.GetBuff(BuffsData.Type.Monster_Slash_2);
        if (slash != null)
            slash.AddDamage(total, attacker);

        if (m_stateMachine.m_onDamage != null)
            m_stateMachine.m_onDamage(attacker, total);

        if (this == ActorManager.Instance.GetControlActor())
        {
            CameraShake cameraShake = FindObjectOfType<CameraShake>();
            if (cameraShake != null)
                cameraShake.Begin(0.3f, 0.2f);
        }

        if (m_hp.value <= 0f)
            Death(attacker);
    }

    void Death(Actor killer)
    {
        m_stateMachine.SetState(StateMachine.State.Death);

        if (m_actorType == ActorType.Monster && killer != null && killer.IsMyTeam())
            GameManager.Instance.KillMonster(m_heroInfo.m_heroData.m_hero_id);

        if (killer == null || killer.m_actorType != ActorType.Hero || m_heroInfo == null)
            return;

        int money, exp;
        GetReward(out money, out exp);
        killer.m_money.value += money;
        killer.m_game_point.value += (uint)money;
        if (m_actorType == ActorType.Minion)
            killer.m_minion_count.value++;
        killer.IncreaseExp((uint)exp);

        if (killer == ActorManager.Instance.GetControlActor())
        {
            GameObject coin = (GameObject)Instantiate(Resources.Load("Drop/Coin"), GetPosition(), Quaternion.identity);
            DropItemObject drop = coin.GetComponent<DropItemObject>();
            drop.SetInfo(0, money);
            drop.SelfDestroy();
        }
    }

    /// <summary>What killing this actor pays: minions by kind, then monsters, turrets and heroes.</summary>
    void GetReward(out int money, out int exp)
    {
        switch (m_heroInfo.m_heroData.m_hero_id)
        {
            case 10000: case 10010: money = 20; exp = 30; return;
            case 10001: case 10011: money = 15; exp = 25; return;
            case 10002: case 10012: money = 40; exp = 60; return;
            case 20002: money = 400; exp = 400; return;
        }

        switch (m_actorType)
        {
            case ActorType.Minion: money = 100; exp = 100; return;
            case ActorType.Monster: money = 200; exp = 200; return;
            case ActorType.Turret: money = 300; exp = 300; return;
        }
        money = 300;
        exp = 250;
    }

    //
    // level
    //

    /// <summary>The experience needed to reach the level from level 1.</summary>
    public static uint GetExpFromLevel(byte level)
    {
        return level <= 1 ? 0u : 50u * (uint)(level - 1) * (uint)(level + 2);
    }

    public void IncreaseExp(uint exp)
    {
        m_experience.value += exp;

        byte prevLevel = m_level.value;
        while (m_level.value < m_maxLevel && m_experience.value >= GetExpFromLevel((byte)(m_level.value + 1)))
        {
            m_level.value++;
        }

        if (m_level.value != prevLevel && m_heroInfo != null)
        {
            int prevMaxHp = m_max_hp;
            RefreshAbility();
            IncreaseHP(m_max_hp - prevMaxHp);
        }
    }

    /// <summary>Skills grow with the level: 1 up to level 5, 2 up to level 10, then 3.</summary>
    public int GetSkillLevel(int skill)
    {
        return Math.Min(3, 1 + (m_level.value - 1) / 5);
    }

    //
    // missiles
    //

    /// <summary>The AI class of a hero's missile: "skill0" of "Ahri" is AhriSkill0MissileAI.</summary>
    public static Type GetMissileAIType(string resourceName, string name)
    {
        return Type.GetType(string.Format("{0}{1}{2}MissileAI", resourceName, char.ToUpper(name[0]), name.Substring(1)));
    }

    /// <summary>
    /// Fires a missile of this actor's from Missile/(resource name)/(name), with the AI of its
    /// kind if it has one, on this actor's team, aimed at target when one is given.
    /// </summary>
    public Actor CreateMissile(string name, Vector3 pos, Actor target)
    {
        GameObject go = (GameObject)Instantiate(Resources.Load(string.Format("Missile/{0}/{1}", m_resourceName, name)), pos, Quaternion.identity);
        Actor missile = go.GetComponent<Actor>();
        missile.m_team = m_team;
        missile.m_actorType = ActorType.Missile;
        missile.m_resourceName = m_resourceName;
        missile.m_multiSound = m_multiSound;
        missile.m_max_hp = 1;
        missile.m_hp.value = 1;
        missile.m_moveSpeed = 15f;
        missile.m_stateMachine = go.GetComponent<HumanSM>();
        missile.m_stateMachine.m_owner = this;
        missile.m_stateMachine.SetTarget(target);
        missile.m_stateMachine.Init();
        missile.GetHumanSM().SetDirection(GetDirection());

        Type missileAI = GetMissileAIType(m_resourceName, name);
        if (missileAI != null)
            go.AddComponent(missileAI);

        missile.StageInit(pos);
        return missile;
    }
}
