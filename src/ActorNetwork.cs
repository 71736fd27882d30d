/*
 * Network component that caches the sibling Actor when Unity calls Start. Its state, death and
 * weapon hooks do nothing further, and Death and CreateWeapon return early when IsMyTeam() is
 * false.
 */
using UnityEngine;

[AddComponentMenu("ProjectT/Actor/ActorNetwork")]
public class ActorNetwork : MonoBehaviour
{
    Actor m_actor;

    // Use this for initialization
    void Start()
    {
        m_actor = GetComponent<Actor>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetState(StateMachine.State state)
    {
    }

    /// <summary>
    /// Reads m_actor, so it relies on Start having already run.
    /// </summary>
    public void Death()
    {
        if (m_actor.IsMyTeam() == false)
        {
            return;
        }
    }

    public void CreateWeapon( Vector3 pos )
    {
        if( m_actor.IsMyTeam() == false )
        {
            return;
        }
    }
}
