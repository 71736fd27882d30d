/*
 * Plays the cutscenes. At start it makes one of each TheaterActionDungeon script; BeginDungeon
 * queues every script that fits the dungeon, stage and timing, and they play one after another.
 * WaitForEndAction is a coroutine that ends once nothing is queued or playing. The talk window,
 * its portraits and the narration are shown and hidden through TheaterTalkWindow and
 * TheaterNarration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds its script list once by reflection and reuses the same instances on every dungeon visit.
/// Scripts queued by BeginDungeon play from a single coroutine, one at a time in queue order.
/// m_currentAction stays set until the queue is drained, which both blocks a second PlayRoutine and
/// keeps WaitForEndAction waiting. The talk and narration helpers are built in Awake from the three
/// inspector fields, so those must be assigned on the scene object.
/// </summary>
public class TheaterManager : MonoBehaviour
{
    static TheaterManager m_instance;
    public static TheaterManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(TheaterManager)) as TheaterManager;
                if (m_instance == null)
                {
                    GameObject go = new GameObject("TheaterManager", typeof(TheaterManager));
                    m_instance = go.GetComponent<TheaterManager>();
                }
            }

            return m_instance;
        }
    }

    public TheaterTalkIllustBehaviour m_talkIllust;
    public TheaterTalkWindowBehaviour m_talkWindow;
    public TheaterNarrationBehaviour m_narration;

    List<TheaterActionDungeon> m_dungeonActions;
    Queue<TheaterAction> m_playQueue = new Queue<TheaterAction>();
    TheaterAction m_currentAction;
    TheaterTalkWindow m_talk;
    TheaterNarration m_narrationObject;

    void Awake()
    {
        // Takes every concrete subclass in the same assembly, each needing a public parameterless
        // constructor; sorting by type name fixes the order in which scripts matching the same
        // call are queued.
        m_dungeonActions = typeof(TheaterActionDungeon).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(TheaterActionDungeon)) && !t.IsAbstract)
            .OrderBy(t => t.Name)
            .Select(t => (TheaterActionDungeon)Activator.CreateInstance(t))
            .ToList();

        m_talk = new TheaterTalkWindow(m_talkIllust, m_talkWindow);
        m_narrationObject = new TheaterNarration(m_narration);
    }

    public void BeginDungeon(ushort dungeonID, byte stage, TheaterActionDungeon.PlayTiming playTiming)
    {
        foreach (TheaterActionDungeon action in m_dungeonActions)
        {
            if (action.Check(dungeonID, stage, playTiming))
            {
                m_playQueue.Enqueue(action);
            }
        }

        // While a routine is running, new entries are only queued, and its while loop picks them
        // up.
        if (m_currentAction == null && m_playQueue.Count > 0)
        {
            StartCoroutine(PlayRoutine());
        }
    }

    IEnumerator PlayRoutine()
    {
        while (m_playQueue.Count > 0)
        {
            m_currentAction = m_playQueue.Dequeue();
            m_currentAction.Init();
            m_currentAction.OnEnable();

            // Waits until the action's Update coroutine has finished.
            yield return StartCoroutine(m_currentAction.Update());

            // An action that already called OnDisable itself is not disabled twice.
            if (m_currentAction.m_playing)
            {
                m_currentAction.OnDisable();
            }
        }

        // Only the talk window is closed here; narration is hidden by Narration itself.
        ShowTalk(false);
        m_currentAction = null;
    }

    public IEnumerator WaitForEndAction()
    {
        while (m_currentAction != null || m_playQueue.Count > 0)
        {
            yield return null;
        }
    }

    public void ShowTalk(bool show)
    {
        // Does nothing when the window's active state already matches, so repeated calls don't
        // rerun OnEnable or OnDisable.
        if (show == m_talkWindow.gameObject.activeSelf)
            return;

        if (show)
            m_talk.OnEnable();
        else
            m_talk.OnDisable();
    }

    public void ShowNarration(bool show)
    {
        if (show == m_narration.gameObject.activeSelf)
            return;

        if (show)
            m_narrationObject.OnEnable();
        else
            m_narrationObject.OnDisable();
    }
}
