/*
 * Caches its label and calls Refresh at start and every frame, but Refresh has an empty body.
 */
using UnityEngine;

public class UIStageNumberLabel : MonoBehaviour 
{
    UILabel m_label;
    int m_stageNumber = -1;
    int m_stageCount = -1;
	void Start () 
	{
        m_label = GetComponent<UILabel>();
        Refresh();
	}
	
	// Update is called once per frame
	void Update () 
    {
        Refresh();
	}

    void Refresh()
    {
    }
}
