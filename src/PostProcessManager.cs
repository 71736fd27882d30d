/*
 * Runs the camera effects (PostProcess) and switches the effect components on the camera object
 * it sits on. Those components start switched off and are found by their type name; a name with
 * no component on the camera is passed over, as the renderer is not here.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a list of PostProcess objects and ticks each with the frame time. It drops one as soon as
/// its Update returns false, calling OnDisable on the way out. Separately, it switches PostEffect
/// components on its own object by type name. Instance returns the scene's manager, or makes a bare
/// one that carries no such components.
/// </summary>
public class PostProcessManager : MonoBehaviour
{
    static PostProcessManager m_instance;
    public static PostProcessManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(PostProcessManager)) as PostProcessManager;
                if (m_instance == null)
                {
                    GameObject go = new GameObject("PostProcessManager", typeof(PostProcessManager));
                    m_instance = go.GetComponent<PostProcessManager>();
                }
            }

            return m_instance;
        }
    }

    List<PostProcess> m_processList = new List<PostProcess>();

    void Awake()
    {
        // Only components on active objects are found; the base class is left on because it only
        // holds the render textures.
        foreach (MonoBehaviour component in GetComponentsInChildren<MonoBehaviour>())
        {
            if (component.GetType().Name.StartsWith("PostEffect") && !(component is PostEffectBase))
            {
                component.enabled = false;
            }
        }
    }

    void Update()
    {
        // Iterates a copy, since RemoveProcess changes the list and a process may add or remove
        // others; one added during the loop first runs next frame.
        foreach (PostProcess process in m_processList.ToArray())
        {
            if (process.Update(Time.deltaTime) == false)
            {
                RemoveProcess(process);
            }
        }
    }

    public void AddProcess(PostProcess process)
    {
        // No duplicate check: adding the same object twice keeps two entries and calls OnEnable
        // twice.
        m_processList.Add(process);
        process.OnEnable();
    }

    public void RemoveProcess(PostProcess process)
    {
        // OnDisable runs only when an entry was actually removed, so a call for a process not in
        // the list does nothing.
        if (m_processList.Remove(process))
        {
            process.OnDisable();
        }
    }

    public void RemoveProcess<T>() where T : PostProcess
    {
        foreach (PostProcess process in m_processList.ToArray())
        {
            // Matches subclasses of T too.
            if (process is T)
            {
                RemoveProcess(process);
            }
        }
    }

    public new Component GetComponent(string name)
    {
        return gameObject.GetComponent(name);
    }

    public void EnableComponent(string name)
    {
        Behaviour component = GetComponent(name) as Behaviour;
        if (component != null)
        {
            component.enabled = true;
        }
    }

    public void DisableComponent(string name)
    {
        Behaviour component = GetComponent(name) as Behaviour;
        if (component != null)
        {
            component.enabled = false;
        }
    }
}
