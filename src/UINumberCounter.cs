/*
 * A label that counts from the number it shows up or down to the one it is given, over about a
 * second.
 */
using UnityEngine;

public class UINumberCounter : MonoBehaviour
{
    UILabel m_label;
    float m_current;
    float m_step;

    public int m_number { get; protected set; }

    void Awake()
    {
        m_label = GetComponent<UILabel>();
    }

    public void SetNumber(int number)
    {
        m_number = number;
        m_step = Mathf.Abs(number - m_current);
    }

    void Update()
    {
        if (m_current == m_number)
            return;

        float delta = m_step * Time.deltaTime;
        m_current = Mathf.Abs(m_number - m_current) <= delta ? m_number : m_current + Mathf.Sign(m_number - m_current) * delta;
        m_label.text = ((int)m_current).ToString();
    }
}
