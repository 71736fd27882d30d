/*
 * Each frame, sets the attack icon's fill to the controlled actor's attack cool time rate, and
 * shows the cast effect only once that rate reaches 1.
 */
using UnityEngine;

public class UIGameAttackButton : MonoBehaviour
{
    public UISprite m_attackIcon;
    public UISprite m_castEffect;

	void Start()
    {
	
	}
	
	void Update()
    {
        Refresh( );
	}

    void Refresh()
    {
        Actor actor = ActorManager.Instance.GetControlActor( );
        // With no controlled actor, the icon and the effect keep whatever state they had last.
        if( actor == null )
        {
            return;
        }

        float attackCoolTime = actor.GetAttackCoolTimeRate( );
        m_attackIcon.fillAmount = attackCoolTime;

        if( attackCoolTime >= 1f )
        {
            m_castEffect.gameObject.SetActive( true );
        }
        else
        {
            m_castEffect.gameObject.SetActive( false );
        }
    }
}
