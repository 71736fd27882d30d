/*
 * The cutscene talk window: it shows a line and waits until it is clicked on.
 */
using UnityEngine;

public class TheaterTalkWindowBehaviour : MonoBehaviour
{
    public UILabel m_textLabel;

    public bool m_waitClick { get; protected set; }

    public void SetText(string text)
    {
        m_textLabel.text = text;
        m_waitClick = true;
    }

    void OnClick()
    {
        m_waitClick = false;
    }
}
