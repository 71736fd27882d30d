/*
 * Exercises the battle simulation through ActorManager: heroes, minions, turrets and monsters are
 * placed at given points, hurt directly with OnDamage or driven through their state machines and
 * skills, and the engine is stepped with Frames and Seconds before hit points, rewards, levels,
 * positions and buffs are checked. Spawn and Hero build a hero of a given id on a team; in these
 * tests teams 0 and 1 fight each other and actors of one team count as allies. OnDamage takes the
 * attacker and three amounts; DefenceCutsDamageAndTrueDamageIsNotCut shows that defence cuts the
 * first and leaves the last whole.
 */
using GameServer;
using UnityEngine;
using Xunit;

public class BattleTests : EngineTest
{
    static HeroInfo Hero(ushort id)
    {
        HeroInfo info = new HeroInfo();
        // Every hero in these tests gets the same SetInfo values apart from its id.
        info.SetInfo(id, 1, 0, 0, 1);
        return info;
    }

    static Actor Spawn(int team, ushort heroID, Vector3 pos)
    {
        Actor actor = ActorManager.Instance.SpwanHero(pos, Hero(heroID), team);
        return actor;
    }

    [Fact]
    public void MinionKilledByTheHeroPaysMoneyPointsAndExperience()
    {
        Actor hero = Spawn(0, 2, Vector3.zero);
        ActorManager.Instance.SetControlActor(hero);
        ActorManager.Instance.SpwanMonster(1, 10010, new Vector3(1, 0, 0));
        // Takes the first team-1 minion, which here is the one just spawned.
        Actor minion = ActorManager.Instance.GetTeamActor(1, Actor.ActorType.Minion)[0];

        minion.OnDamage(hero.gameObject, 100, 0, 0);
        // The minion starts at 455 hit points and this first amount comes off whole, leaving 355.
        Assert.Equal(455f - 100f, minion.m_hp.value, 3);
        Assert.True(minion.IsLive());

        minion.OnDamage(hero.gameObject, 1000, 0, 0);
        Assert.True(minion.IsDeath());
        // The killing blow pays the hero 20 money, 20 game points, one minion kill and 30
        // experience.
        Assert.Equal(20, hero.m_money.value);
        Assert.Equal(20u, hero.m_game_point.value);
        Assert.Equal(1u, hero.m_minion_count.value);
        Assert.Equal(30u, hero.m_experience.value);

        // A dead actor takes no more damage and pays nothing twice.
        minion.OnDamage(hero.gameObject, 1000, 0, 0);
        Assert.Equal(20, hero.m_money.value);
        NoErrors();
    }

    [Fact]
    public void DefenceCutsDamageAndTrueDamageIsNotCut()
    {
        Actor turret = Spawn(1, 30000, Vector3.zero);
        Actor hero = Spawn(0, 2, new Vector3(3, 0, 0));

        turret.OnDamage(hero.gameObject, 160, 0, 0);
        // The turret's defence cuts the 160 down to 100, a factor of 100/160.
        Assert.Equal(10000f - 100f, turret.m_hp.value, 2);
        turret.OnDamage(hero.gameObject, 0, 0, 50);
        // The 50 in the last slot comes off whole, so 150 are lost in all, and the attacker's
        // m_total_attack_damage adds up the amounts after the cut.
        Assert.Equal(10000f - 150f, turret.m_hp.value, 2);
        Assert.Equal(150u, hero.m_total_attack_damage.value);
    }

    [Fact]
    public void ExperienceRaisesTheLevelAndTheAbilities()
    {
        Actor hero = Spawn(0, 2, Vector3.zero);
        int maxHp = hero.m_max_hp;

        // Reaching level 3 adds 83 maximum hit points for each of the two levels gained, and skill
        // 0 is then at level 1.
        hero.IncreaseExp(Actor.GetExpFromLevel(3));
        Assert.Equal(3, hero.m_level.value);
        Assert.Equal(maxHp + 2 * 83, hero.m_max_hp);
        Assert.Equal(1, hero.GetSkillLevel(0));

        // Twice the experience of the top level still stops at m_maxLevel, where skill 0 has
        // reached 3.
        hero.IncreaseExp(Actor.GetExpFromLevel(Actor.m_maxLevel) * 2);
        Assert.Equal(Actor.m_maxLevel, hero.m_level.value);
        Assert.Equal(3, hero.GetSkillLevel(0));
    }

    [Fact]
    public void RunningMovesAtTheActorsSpeedUntilTheStateChanges()
    {
        Actor hero = Spawn(0, 2, Vector3.zero);
        HumanSM sm = hero.GetHumanSM();
        sm.SetState(StateMachine.State.Run);
        sm.SetMoveDirection(Vector3.right);

        Frames(30);
        Assert.Equal(StateMachine.State.Run, sm.m_state);
        // Thirty frames of running along +x carry the hero about 3.3 units.
        Assert.InRange(hero.GetPosition().x, 3.25f, 3.35f);

        sm.SetState(StateMachine.State.Idle);
        Frames(10);
        // Idle stops it at once: ten more frames leave x where it was.
        Assert.InRange(hero.GetPosition().x, 3.25f, 3.35f);

        // Stopped actors do not move.
        sm.SetState(StateMachine.State.Run);
        // A frequency of 0 holds the hero even though its state is Run again.
        ActorManager.Instance.SetFrequency(0);
        Frames(10);
        Assert.InRange(hero.GetPosition().x, 3.25f, 3.35f);
        NoErrors();
    }

    [Fact]
    public void HeroSentToAttackRunsToItsTargetAndHitsIt()
    {
        Actor hero = Spawn(0, 2, Vector3.zero);
        ActorManager.Instance.SpwanMonster(1, 10010, new Vector3(8, 0, 0));
        Actor minion = ActorManager.Instance.GetTeamActor(1, Actor.ActorType.Minion)[0];

        HumanSM sm = hero.GetHumanSM();
        sm.SetTarget(minion);
        sm.Attack(false);
        // With the target 8 away, beyond reach, the attack order starts in Run rather than with a
        // swing.
        Assert.Equal(StateMachine.State.Run, sm.m_state);

        Seconds(3);
        Assert.True(minion.m_hp.value < 455f);
        // It stops once the gap between the bodies (radii 0.5 and 0.4) is within its range of 5.5.
        Assert.InRange((minion.GetPosition() - hero.GetPosition()).magnitude, 6.2f, 5.5f + 0.5f + 0.4f);
        // The run followed by the hit counts once in m_kiting.
        Assert.Equal(1u, hero.m_kiting.value);
        NoErrors();
    }

    [Fact]
    public void BuffsOfAGroupGiveWayByPriorityAndEndWithTheirTime()
    {
        Actor hero = Spawn(0, 2, Vector3.zero);
        Actor caster = Spawn(1, 3, new Vector3(2, 0, 0));
        ActorBuffsInfo buffs = hero.m_buffsInfo;

        Assert.True(buffs.AddBuff(BuffsData.Type.Stun, caster));
        Assert.Equal(StateMachine.State.Stun, hero.m_stateMachine.m_state);
        // Twisted_Track is refused while Stun holds, yet SwingUp is taken and pushes Stun out.
        Assert.False(buffs.AddBuff(BuffsData.Type.Twisted_Track, caster));
        Assert.True(buffs.AddBuff(BuffsData.Type.SwingUp, caster));
        Assert.False(buffs.ContainBuff(BuffsData.Type.Stun));
        Frames(1);
        // The state stays Stun after SwingUp has replaced the stun buff.
        Assert.Equal(StateMachine.State.Stun, hero.m_stateMachine.m_state);

        Seconds(1.2f);
        // Within 1.2 seconds SwingUp ends and the hero returns to Idle.
        Assert.False(buffs.ContainBuff(BuffsData.Type.SwingUp));
        Assert.Equal(StateMachine.State.Idle, hero.m_stateMachine.m_state);

        float hp = hero.m_hp.value;
        Assert.True(buffs.AddBuff(BuffsData.Type.Bleeding, caster));
        Seconds(3f);
        // Three seconds of Bleeding take between 25 and 30 hit points.
        Assert.InRange(hero.m_hp.value, hp - 30f, hp - 25f);

        Actor turret = Spawn(1, 30000, new Vector3(10, 0, 0));
        // A turret refuses a stun.
        Assert.False(turret.m_buffsInfo.AddBuff(BuffsData.Type.Stun, hero));
        NoErrors();
    }

    [Fact]
    public void KatarinasBladeBouncesAndMarksAndHerLastSkillDetonatesTheMark()
    {
        Actor katarina = Spawn(0, 6, Vector3.zero);
        Assert.IsType<KatarinaSM>(katarina.m_stateMachine);
        // The two enemies stand about 2.8 apart (offsets of 2 on x and z), and the blade reaches
        // both.
        Actor first = Spawn(1, 2, new Vector3(0, 0, 3));
        Actor second = Spawn(1, 3, new Vector3(2, 0, 5));
        katarina.GetHumanSM().SetTarget(first);

        Assert.True(katarina.GetHumanSM().UseSkill(0));
        Seconds(3);
        Assert.True(first.m_hp.value < first.m_max_hp);
        Assert.True(second.m_hp.value < second.m_max_hp);
        // The first target carries the KatarinaSkill0 mark after the blade.
        Assert.True(first.m_buffsInfo.ContainBuff(GameServer.BuffsData.Type.KatarinaSkill0));

        // Skill 3 is switched on by hand through m_enable.
        katarina.GetHumanSM().GetCastSkill(3).m_enable = true;
        float hp = first.m_hp.value;
        Assert.True(katarina.GetHumanSM().UseSkill(3));
        Seconds(3);
        Assert.False(first.m_buffsInfo.ContainBuff(GameServer.BuffsData.Type.KatarinaSkill0));
        // The detonation removes the mark and takes more than 50 hit points.
        Assert.True(hp - first.m_hp.value > 50f);
        NoErrors();
    }

    [Fact]
    public void ZedsShadowStaysWhereHisSecondSkillLandsAndANewOneReplacesIt()
    {
        Actor zed = Spawn(0, 3, Vector3.zero);
        Actor enemy = Spawn(1, 2, new Vector3(0, 0, 4));
        zed.GetHumanSM().SetTarget(enemy);
        zed.GetHumanSM().GetCastSkill(1).m_enable = true;

        Assert.True(zed.GetHumanSM().UseSkill(0));
        Seconds(2);
        // (54.712 + 75) × 100/113.3 ≈ 114.5 hit points are expected off the enemy, with 2 points
        // of slack above.
        float expected = enemy.m_max_hp - (54.712f + 75f) * 100f / (100f + 13.3f);
        Assert.InRange(enemy.m_hp.value, expected, expected + 2f);

        Assert.True(zed.GetHumanSM().UseSkill(1));
        Seconds(2);
        // The shadow is the last actor in the list, a live Missile, and m_secondSkill is then set
        // on skill 1.
        Actor shadow = ActorManager.Instance.GetActorList().Last.Value;
        Assert.Equal(Actor.ActorType.Missile, shadow.m_actorType);
        Assert.True(shadow.IsLive());
        Assert.True(zed.GetHumanSM().GetCastSkill(1).m_secondSkill);

        // Clearing the cooldown lets skill 1 be cast again, and the new cast kills the old shadow.
        zed.GetHumanSM().GetCastSkill(1).m_coolTime = 0;
        Assert.True(zed.GetHumanSM().UseSkill(1));
        Seconds(2);
        Assert.True(shadow.IsDeath());
        NoErrors();
    }

    [Fact]
    public void MonsterChasesAHeroInSightThenGoesHomeAndHeals()
    {
        // The monster spawns at its own place, near (-7, 2, 7) as the later checks show, and the
        // hero stands 5 away from it along z.
        ActorManager.Instance.SpwanMonster(20000);
        Actor monster = ActorManager.Instance.GetActorList().Last.Value;
        Assert.NotNull(monster.GetComponent<MonsterAI>());
        Actor hero = Spawn(0, 2, new Vector3(-7, 2, 12));

        Seconds(6);
        Assert.True(hero.m_hp.value < hero.m_max_hp);
        // Six seconds on, the hero is hurt and the monster has left home by more than 1.
        Assert.True((monster.GetPosition() - new Vector3(-7, 2, 7)).magnitude > 1f);

        // With the hero moved 33 away and the monster hurt by 500, within 8 seconds it is back
        // within 1 of home and has regained some of the 500.
        hero.transform.position = new Vector3(-7, 2, 40);
        float hp = monster.m_hp.value;
        monster.OnDamage(hero.gameObject, 0, 0, 500);
        Seconds(8);
        Assert.True((monster.GetPosition() - new Vector3(-7, 2, 7)).magnitude < 1f);
        Assert.True(monster.m_hp.value > hp - 500f);
        NoErrors();
    }

    [Fact]
    public void AllySearchesPassOverTheFinder()
    {
        Actor hero = Spawn(0, 2, Vector3.zero);
        Actor ally = Spawn(0, 3, new Vector3(3, 0, 0));
        // The finder is hurt too, yet each of the three ally searches returns only the other hero.
        hero.OnDamage(null, 0, 0, 100);

        Assert.Same(ally, ActorManager.Instance.GetActorInRange(hero, 5f, true));
        Assert.Same(ally, ActorManager.Instance.GetActorInRangeForHero(hero, 5f, true));
        Assert.Equal(new[] { ally }, ActorManager.Instance.GetAllActorInRange(hero, 5f, true));
    }

    [Fact]
    public void TurretsAndMonstersReachTargetsByTheGapBetweenTheBodies()
    {
        // A turret (radius 1.5, range 6.5) shoots a hero (radius 0.5) 8.4 away.
        Spawn(1, 30000, Vector3.zero);
        // 8.4 less the radii 1.5 and 0.5 leaves 6.4, inside the range of 6.5.
        Actor hero = Spawn(0, 2, new Vector3(8.4f, 0, 0));
        Seconds(3);
        Assert.True(hero.m_hp.value < hero.m_max_hp);

        // A monster (radius 1, range 2) hits a hero 3.2 away from where it stands.
        ActorManager.Instance.SpwanMonster(20000);
        Actor monster = ActorManager.Instance.GetActorList().Last.Value;
        // 3.2 less the monster's radius of 1 is 2.2, past its range of 2, so a hit from where it
        // stands needs the hero's own radius taken off as well.
        Actor other = Spawn(0, 3, monster.GetPosition() + new Vector3(0, 0, 3.2f));
        Vector3 home = monster.GetPosition();
        Seconds(3);
        Assert.True(other.m_hp.value < other.m_max_hp);
        // The monster never moved: it struck from home.
        Assert.True((monster.GetPosition() - home).magnitude < 0.01f);
        NoErrors();
    }
}
