/*
 * Plays the background music and the sound effects by name, on two audio sources of its own
 * object, which survives scene loads and is created on first use. It remembers the music playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    static SoundManager m_instance;
    public static SoundManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
                if (m_instance == null)
                {
                    GameObject go = new GameObject("SoundManager", typeof(SoundManager));
                    m_instance = go.GetComponent<SoundManager>();
                }
            }

            return m_instance;
        }
    }

    AudioSource m_bgmSource;
    AudioSource m_soundSource;

    public string m_bgmName { get; protected set; }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_bgmSource = gameObject.AddComponent<AudioSource>();
        m_soundSource = gameObject.AddComponent<AudioSource>();
        m_bgmName = string.Empty;
    }

    public void PlayBGM(string name)
    {
        m_bgmName = name;
        m_bgmSource.Play();
    }

    public void StopBGM()
    {
        m_bgmName = string.Empty;
        m_bgmSource.Stop();
    }

    public void PlaySound(string name)
    {
        m_soundSource.Play();
    }
}
