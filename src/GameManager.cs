/*
 * Runs a single timed match as a scene singleton. Awake reads the game type and dungeon from the
 * network client and resets the secure counters; Start spawns the hero, switches to Battle and
 * plays the intro text. While in Battle, Update advances the elapsed time, checks the end
 * conditions and runs per-second work: minion waves, delayed respawn of big monsters, and
 * integrity checks on server data. The SetResult coroutine then plays the end cutscenes, freezes
 * actors and reports the result, either to the server for PvP offence or to the result UI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using VallaDor;
using GameServer;

public class GameManager : MonoBehaviour
{
    // 싱글톤
    private static GameManager m_instance = null;
    /// <summary>
    /// 60 * 15 + 40 = 940 seconds of battle; reaching it ends the match in CheckStageOver.
    /// </summary>
    private const float m_gameEndTime = (60f * 15f) + 40f;

    /// <summary>
    /// Lazily returns the GameManager found in the scene, or creates a new GameObject with one if
    /// none exists, and caches it.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(GameManager)) as GameManager;
                //Componant가 하나도 없다면 GameObject를 만들어 그곳에 component 추가
                if (m_instance == null)
                    m_instance = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
            }
            return m_instance;
        }
    }

    public DateTime m_gameStartTime { get; protected set; }

    public enum GameType
    {
        Dungeon,
        PvPOffence,
        PvPDefence,
    }

    public enum State
    {
        Ready,
        Battle,
        Win,
        Lose
    }

    public enum Speed
    {
        OutGame,
        InGame,
        Pause
    }

    public GameType m_gameType { get; protected set; }

    public State m_state { get; protected set; }

    /// <summary>
    /// Advanced only by Update while the state is Battle, so time spent in Ready or after the
    /// result does not count.
    /// </summary>
    public SecureFloat m_elapsedTime { get; protected set; }

    /// <summary>
    /// Elapsed time of the last big monster kill; -1 means no respawn is pending.
    /// </summary>
    public SecureFloat m_killMonsterTime { get; protected set; }
    public SecureByte m_killLizardElder { get; protected set; }
    public SecureByte m_killAncientGolem { get; protected set; }
    public SecureByte m_killDragon { get; protected set; }

    public UILabel m_timeOverLabel;
    public GameObject m_mainDescription;
    public UILabel m_mainDescriptionLabel;
    public UILabel m_moneyDescriptionLabel;

    public bool m_testMode;
    public int m_testHeroID = 2;
    public int m_testHeroLevel = 1;

    /// <summary>
    /// Whole second last passed to UpdateEverySecond, so per-second work runs once for each change
    /// of the integer second.
    /// </summary>
    private int m_lastCheckSeconds = 0;

    /// <summary>
    /// Counts every second where (t + 20) is a multiple of 30, including ones past wave 30 that
    /// spawn nothing.
    /// </summary>
    private int m_currentMinionWave = 0;

    // 던전의 연출은 고른 던전의 1 스테이지 것을 쓴다. 던전이 아니면 0 이라 연출이 없다.
    private ushort m_dungeonID = 0;
    private const byte m_stage = 1;

    private void Awake()
    {
        m_state = State.Ready;

        // -1 is Unity's never-sleep value, keeping the screen on during the match.
        Screen.sleepTimeout = -1;

        SceneManager.Instance.m_gamePlayCount++;

        ServerData.Instance.Create();
        m_gameType = NetworkManager.Instance.m_gameNetClient.m_currentGameType;
        if (m_gameType == GameType.Dungeon && NetworkManager.Instance.m_gameNetClient.m_selectedDungeonInfo != null)
        {
            m_dungeonID = NetworkManager.Instance.m_gameNetClient.m_selectedDungeonInfo.m_dungeonData.m_id;
        }
        m_currentMinionWave = 0;

        m_elapsedTime = new SecureFloat();
        m_killMonsterTime = new SecureFloat();
        // Start with no pending respawn so UpdateEverySecond skips the respawn check until
        // KillMonster records a kill.
        m_killMonsterTime.value = -1;
        m_killLizardElder = new SecureByte();
        m_killAncientGolem = new SecureByte();
        m_killDragon = new SecureByte();
    }

    // Use this for initialization
    void Start()
    {
        m_gameStartTime = DateTime.Now;
        // InitStage sets the state to Battle, which is what lets Update start counting time.
        InitStage();

        StartCoroutine(TutorialRoutine());
    }

    // Update is called once per frame
    void Update()
    {
        if (m_state == State.Battle)
        {
            m_elapsedTime.value += Time.deltaTime;
            var elapsedTime = m_elapsedTime.value;
            // Runs before the per-second work, so a match that just ended leaves Battle and
            // UpdateEverySecond skips its checks.
            CheckStageOver();

            int totalSeconds = (int)elapsedTime;
            if (m_lastCheckSeconds != totalSeconds)
            {
                m_lastCheckSeconds = totalSeconds;
                UpdateEverySecond(totalSeconds);
            }

            // Shows a countdown over the last ten seconds; for example, at 932.5 s it shows
            // (int)(940 - 932.5) = 7.
            if (elapsedTime >= 930 && elapsedTime < m_gameEndTime)
            {
                m_moneyDescriptionLabel.gameObject.SetActive(true);
                m_moneyDescriptionLabel.text = string.Format(LocalizationManager.Instance.GetText("게임 종료까지 {0}초 남았습니다."), (int)(m_gameEndTime - elapsedTime));
            }
        }
    }

    /// <summary>
    /// Intro text sequence timed from scene start, about 17 seconds in total.
    /// </summary>
    IEnumerator TutorialRoutine()
    {
        yield return new WaitForSeconds(1);
        
        m_mainDescriptionLabel.text = LocalizationManager.Instance.GetText("롤 막타의 신에 오신 것을 환영합니다.");
        m_mainDescription.SetActive(true);
        SoundManager.Instance.PlaySound("ui_welcome");
        yield return new WaitForSeconds(4);
        m_mainDescriptionLabel.text = LocalizationManager.Instance.GetText("우측 상단에서 나오는 미니언을 잡아\n많은 점수를 획득하면 됩니다.");
        yield return new WaitForSeconds(4);
        m_mainDescriptionLabel.text = LocalizationManager.Instance.GetText("당신의 신들린 컨트롤을 보여주세요.\n행운을 빕니다.!!");
        yield return new WaitForSeconds(4);
        SoundManager.Instance.PlaySound("ui_battle_start");
        m_moneyDescriptionLabel.gameObject.SetActive(true);
        m_mainDescription.SetActive(false);
        yield return new WaitForSeconds(4);
        m_moneyDescriptionLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Wave 1 gets no banner because the intro text is still running then; waves 2 to 29 show the
    /// number and the waves left, and wave 30 shows the final-wave text.
    /// </summary>
    IEnumerator WaveLabelRoutine()
    {
        if (m_currentMinionWave == 1)
        {
            yield break;
        }
        m_moneyDescriptionLabel.gameObject.SetActive(true);
        if (m_currentMinionWave < 30)
        {
            m_moneyDescriptionLabel.text = string.Format(LocalizationManager.Instance.GetText("{0}번째 웨이브 출현! (남은 웨이브{1})"), m_currentMinionWave, 30 - m_currentMinionWave);
        }
        else
        {
            m_moneyDescriptionLabel.text = string.Format(LocalizationManager.Instance.GetText("마지막 웨이브!"));
        }
        yield return new WaitForSeconds(4);
        m_moneyDescriptionLabel.gameObject.SetActive(false);
    }

    void UpdateEverySecond(int totalSeconds)
    {
        if (m_state == State.Battle)
        {
            // Waves fall at t = 10, 40, 70 and so on; for example, t = 40 gives (40 + 20) / 30 =
            // wave 2, and wave 30 comes at t = 880.
            if ((totalSeconds + 20) % 30 == 0)
            {
                m_currentMinionWave++;

                int waveNumber = (totalSeconds + 20) / 30;
				if (waveNumber <= 30)
                {
                    ActorManager.Instance.CreateMinions(waveNumber);
                    StartCoroutine(WaveLabelRoutine());
				}
            }

            int killTotalSeconds = (int)m_killMonsterTime.value;
            // A big monster comes back 180 s after the last kill; a kill at 500.4 s gives 500, so
            // the respawn happens at t = 680.
            if (killTotalSeconds > 0 && totalSeconds >= killTotalSeconds + 180)
            {
                // Clear the timer first so only one monster spawns per kill.
                m_killMonsterTime.value = -1;
                // Until 20002 has been killed, it is picked on a coin flip; otherwise, or on the
                // other half of the flip, 20000 is spawned.
                if (m_killDragon.value == 0 && UnityEngine.Random.Range(0, 2) == 0)
                {
                    ActorManager.Instance.SpwanMonster(20002);
                }
                else
                {
                    ActorManager.Instance.SpwanMonster(20000);
                }
            }

            // A failed hash check on item or hero data ends the match as a loss, stops the actors
            // and reports the failure to the server; because the state leaves Battle, this runs
            // only once.
            if (ServerData.Instance.m_gameItemsData.CheckHashCode() == false)
            {
                m_state = State.Lose;
                ActorManager.Instance.SetFrequency(0);
                NetworkManager.Instance.m_gameNetClient.RequestFindHack("[클라감지] 게임아이템");
            }
            else if (ServerData.Instance.m_herosData.CheckHashCode() == false)
            {
                m_state = State.Lose;
                ActorManager.Instance.SetFrequency(0);
                NetworkManager.Instance.m_gameNetClient.RequestFindHack("[클라감지] 영웅");
            }
        }
    }

    public void Blank()
    {
    }

    // For Stage
    public void InitStage()
    {
        Debug.Log("InitStage");
        SoundManager.Instance.PlayBGM("bgm_battle");

        // Plays the Begin action; for non-dungeon games, the dungeon ID is 0.
        TheaterManager.Instance.BeginDungeon(m_dungeonID, m_stage, TheaterActionDungeon.PlayTiming.Begin);

        m_state = State.Battle;
        GameServer.HeroInfo heroInfo = null;
        // Test mode builds the hero from the inspector ID instead of the hero picked on the
        // server.
        if (m_testMode)
        {
            heroInfo = new GameServer.HeroInfo();
            heroInfo.SetInfo((ushort)m_testHeroID, 1, 0, 0, 0);
        }
        else
        {
            heroInfo = NetworkManager.Instance.m_gameNetClient.m_selectedHeroInfo;
        }
        heroInfo.InitStage();
        var actor = ActorManager.Instance.SpwanHero(new Vector3(-20, 2, -20), heroInfo, TeamType.TeamOne);
        ActorManager.Instance.SetControlActor(actor);

        if (m_testMode)
        {
            // The test level is applied as experience after spawning, because it needs the actor.
            actor.IncreaseExp(Actor.GetExpFromLevel((byte)m_testHeroLevel));
        }
    }

    IEnumerator SetResult(bool immediatly)
    {
        // Leave Battle at once so CheckStageOver and SetStageOver don't start this coroutine again
        // on later frames.
        m_state = State.Win;

        if (!immediatly)
        {
            yield return new WaitForSeconds(3);
        }

        // End and Clear actions play in order, each waited on before the next.
        TheaterManager.Instance.BeginDungeon(m_dungeonID, m_stage, TheaterActionDungeon.PlayTiming.End);
        yield return StartCoroutine(TheaterManager.Instance.WaitForEndAction());

        TheaterManager.Instance.BeginDungeon(m_dungeonID, m_stage, TheaterActionDungeon.PlayTiming.Clear);
        yield return StartCoroutine(TheaterManager.Instance.WaitForEndAction());

        // Stops the actors before the result is sent or shown.
        ActorManager.Instance.SetFrequency(0);

        if (m_gameType == GameType.PvPOffence)
        {
            // PvP offence counts as a win only if the full 940 s passed and the controlled hero is
            // still alive.
            NetworkManager.Instance.m_gameNetClient.RequestPvPResult(m_elapsedTime.value >= m_gameEndTime && ActorManager.Instance.GetControlActor().IsLive());
        }
        else
        {
            UIGameMain.Instance.ShowResult();
        }
    }

    public void CheckStageOver()
    {
        if (m_state != State.Battle)
        {
            return;
        }

        // Timeout is checked before death, so it takes priority when both happen on the same
        // frame.
        if (m_elapsedTime.value >= m_gameEndTime)
        {
            StartCoroutine(SetResult(true));
            return;
        }

        Actor actor = ActorManager.Instance.GetControlActor();
        if (actor.IsLive() == false)
        {
            StartCoroutine(SetResult(false));
            return;
        }
    }

    /// <summary>
    /// Ends the match from outside without the 3 s delay, but only while in Battle.
    /// </summary>
    public void SetStageOver()
    {
        if (m_state != State.Battle)
        {
            return;
        }

        StartCoroutine(SetResult(true));
    }

    /// <summary>
    /// Records which big monster died and when, which starts the 180 s respawn timer; other IDs are
    /// ignored.
    /// </summary>
    public void KillMonster(ushort heroID)
    {
        if (heroID == 20000)
        {
            m_killLizardElder.value = 1;
            m_killMonsterTime.value = m_elapsedTime.value;
        }
        else if (heroID == 20001)
        {
            m_killAncientGolem.value = 1;
            m_killMonsterTime.value = m_elapsedTime.value;
        }
        else if (heroID == 20002)
        {
            m_killDragon.value = 1;
            m_killMonsterTime.value = m_elapsedTime.value;
        }
    }
}
