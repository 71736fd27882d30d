/*
 * Runs coroutines for objects that are not MonoBehaviours, such as the network clients: Update
 * steps every routine whose wait is over. WaitForSeconds counts unscaled time, so that pausing the
 * game does not hold up network timeouts; anything else yielded waits for the next Update, and a
 * routine that yields another enumerator runs it to the end first.
 */
using System.Collections;
using System.Collections.Generic;

public class Coroutines
{
    class Wait
    {
        public float m_until;
    }

    class Routine
    {
        public Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        public object m_current;
    }

    List<Routine> m_routines = new List<Routine>();

    public void Start(IEnumerator routine)
    {
        Routine r = new Routine();
        r.m_stack.Push(routine);
        m_routines.Add(r);
        Step(r);
    }

    public object WaitForSeconds(float seconds)
    {
        return new Wait { m_until = UnityEngine.Time.realtimeSinceStartup + seconds };
    }

    public void Update()
    {
        foreach (Routine r in m_routines.ToArray())
        {
            if (IsWaiting(r.m_current)) continue;
            Step(r);
        }
    }

    bool IsWaiting(object current)
    {
        Wait wait = current as Wait;
        return wait != null && UnityEngine.Time.realtimeSinceStartup < wait.m_until;
    }

    void Step(Routine r)
    {
        while (r.m_stack.Count > 0)
        {
            IEnumerator top = r.m_stack.Peek();
            if (!top.MoveNext())
            {
                r.m_stack.Pop();
                continue;
            }
            if (top.Current is IEnumerator nested)
            {
                r.m_stack.Push(nested);
                continue;
            }
            r.m_current = top.Current;
            return;
        }
        m_routines.Remove(r);
    }
}
