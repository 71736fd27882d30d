/*
 * On each click, moves to the next unit grid, keeps exactly one grid active, and labels the
 * current grid "P" followed by its one-based number.
 */
using UnityEngine;

public class UnitChangeButton : MonoBehaviour
{
    public GameObject[] m_UnitGridList;
    public GameObject m_UnitGridLabel;//현재 보고있는 유닛
    int m_selectedIndex = 0;


	void Start()
    {
        for( int i = 0; i < m_UnitGridList.Length; i++ )
        {
            if( i == m_selectedIndex )
            {
                m_UnitGridList[i].SetActive( true );
            }
            else
            {
                m_UnitGridList[i].SetActive( false );
            }
        }
	}
	
	void Update()
    {
	
	}

    void OnClick()
    {
        // After the last grid it wraps to the first; with three grids, clicks show P2, P3, then
        // P1.
        m_selectedIndex++;
        if( m_selectedIndex >= m_UnitGridList.Length)
        {
            m_selectedIndex = 0;
        }
      
        for( int i = 0; i < m_UnitGridList.Length; i++ )
        {
            if( i == m_selectedIndex )
            {
                m_UnitGridList[i].SetActive( true );
            }
            else
            {
                m_UnitGridList[i].SetActive( false );
            }

        }
        UILabel uiLabel = m_UnitGridLabel.GetComponent<UILabel>( );
        uiLabel.text = "P"+(m_selectedIndex+1);


    }
}
