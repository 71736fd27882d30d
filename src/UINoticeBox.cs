/*
 * Shows server notices one after another, each for five seconds, then hides itself. A notice that
 * arrives while another is showing waits its turn, unless the box is marked to show at busy times,
 * as the admin notice box is: then it replaces the one on screen at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UINoticeBox : MonoBehaviour
{
    public UILabel m_label;

    [System.NonSerialized]
    public bool m_showAtBusy = false;

    Queue<string> m_notices = new Queue<string>();

    public void Show(string notice)
    {
        if (m_showAtBusy)
        {
            m_notices.Clear();
            gameObject.SetActive(false);
        }

        m_notices.Enqueue(notice);

        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
            StartCoroutine(ShowRoutine());
        }
    }

    IEnumerator ShowRoutine()
    {
        while (m_notices.Count > 0)
        {
            m_label.text = m_notices.Dequeue();
            yield return new WaitForSeconds(5f);
        }

        gameObject.SetActive(false);
    }
}
