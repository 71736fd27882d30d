/*
 * Shows a unit purchase button with its price and a foreground sprite that fills from 0 to 1 over
 * the unit's cool time after each build. A click stores the build time on the shared character
 * info and shows the background. Update reads that time each frame to drive the fill, and hides
 * the background once the cool time has passed.
 */
using UnityEngine;

public class UnitButton : MonoBehaviour
{
public GameServer.CharacterData.Type m_type;
    protected GameServer.CharacterInfo m_characterInfo;


    private UISprite m_foregroundSprite;
    private GameObject m_background;

    float m_fillDuration = 1f;

    

    void Start()
    {
        m_characterInfo = NetworkManager.Instance.m_gameNetClient.m_characters.GetCharacterInfo(m_type);

        // The fill duration is read once here, so a later change to CoolTime alters the click
        // check in OnClick but not the fill speed.
        m_fillDuration = m_characterInfo.CoolTime;

        Transform label = transform.FindChild( "Label" );
        if( label != null )
        {
            UILabel uiLabel = label.gameObject.GetComponent<UILabel>( );
            uiLabel.text = "$" + m_characterInfo.Price;
        }

        Transform background = gameObject.transform.FindChild( "Background" );
        if( background != null )
        {
            m_background = background.gameObject;
            m_background.SetActive( false );
        }

        Transform foreground = gameObject.transform.FindChild( "Foreground" );
        if( foreground != null )
        {
            m_foregroundSprite = foreground.gameObject.GetComponent<UISprite>( );
            m_foregroundSprite.fillAmount = 1f;
        }
    }

    void Update()
    {

        float gap = Time.time - m_characterInfo.m_lastBuildTime;

        if( gap < m_fillDuration )
        {
            if( m_foregroundSprite != null )
            {
                // Example: a cool time of 4 and 1 second since the last build gives a fill of
                // 0.25.
                m_foregroundSprite.fillAmount = gap / m_fillDuration;
            }
        }
        else
        {
            m_foregroundSprite.fillAmount = 1f;
            if( m_background.activeInHierarchy == true )
            {
                m_background.SetActive( false );
            }

        }
    }

    void OnClick()
    {
        if( m_characterInfo == null ) return;

        // Clicks are ignored until the full cool time has passed since the last build, so the
        // build time is only ever moved forward by an accepted click.
        if( Time.time < m_characterInfo.m_lastBuildTime + m_characterInfo.CoolTime ) return;

        m_characterInfo.m_lastBuildTime = Time.time;
        m_background.SetActive( true );
        SoundManager.Instance.PlaySound( "ui_make_unit" );
    }
}
