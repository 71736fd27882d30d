/*
 * Shakes the camera object in X and Y around where it stood when the effect was switched on, by a
 * range that shrinks to nothing over m_shakeTime, then puts it back and switches itself off.
 */
using UnityEngine;

public class PostEffectShake : MonoBehaviour
{
    public float m_shakeSize = 10.0f;
    public float m_shakeTime = 1.0f;

    float m_elapsedTime;
    Vector3 m_initPos;

    void OnEnable()
    {
        m_initPos = transform.position;
        m_elapsedTime = 0f;
    }

    void OnDisable()
    {
        transform.position = m_initPos;
    }

    void Update()
    {
        m_elapsedTime += Time.deltaTime;
        if (m_elapsedTime >= m_shakeTime)
        {
            enabled = false;
            return;
        }

        float size = m_shakeSize * (m_shakeTime - m_elapsedTime) / m_shakeTime;
        transform.position = m_initPos + new Vector3(Random.Range(-size, size), Random.Range(-size, size), 0);
    }
}
