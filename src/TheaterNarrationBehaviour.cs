/*
 * The cutscene narration: a line of text in a colour over the screen, waiting until it is clicked
 * on.
 */
using UnityEngine;

public class TheaterNarrationBehaviour : MonoBehaviour
{
    public UILabel m_textLabel;

    public bool m_waitClick { get; protected set; }

    public void SetText(Color color, string text)
    {
        m_textLabel.color = color;
        m_textLabel.text = text;
        m_waitClick = true;
    }

    void OnClick()
    {
        m_waitClick = false;
    }
}
