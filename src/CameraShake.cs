/*
 * Moves the object randomly in X and Y around the spot it held when enabled. The range shrinks
 * linearly to zero over the shake time, after which it restores that spot and disables itself.
 * Begin sets size and duration and then starts a shake or restarts one already running.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public CameraShake()
    {

    }

    float m_shakeSize = 100f;
    float m_shakeTime = 1f;

    float m_shakeElapsedTime;
    Vector3 m_initPos;

	// Use this for initialization
	void Start ()
    {	
	}
	
    void OnEnable()
    {
        m_initPos = transform.position;
        m_shakeElapsedTime = 0f;
    }

    void OnDisable()
    {
        transform.position = m_initPos;
    }
    
    // Update is called once per frame
    void Update()
    {
        m_shakeElapsedTime += Time.deltaTime;

        // Example: size 100 and time 1 give a range of ±75 after 0.25 s.
        float size = m_shakeSize * (m_shakeTime - m_shakeElapsedTime) / m_shakeTime;
        float shakeX = Random.Range(-size, size);
        float shakeY = Random.Range(-size, size);

        transform.position = m_initPos + new Vector3(shakeX, shakeY, 0);

        if (m_shakeElapsedTime > m_shakeTime)
        {
            m_shakeElapsedTime = m_shakeTime;

            transform.position = m_initPos;
            enabled = false;
        }
	}


    public void Begin(float shakeSize, float shakeTime)
    {
        m_shakeSize = shakeSize;
        m_shakeTime = shakeTime;

        if (enabled == false)
        {
            // Enabling runs OnEnable, which records the rest position and resets the timer.
            enabled = true;
        }
        else
        {
            // The rest position from the first start is kept, so restarting does not drift the
            // camera.
            m_shakeElapsedTime = 0;
        }
    }
}
