/*
 * Tower HP bar that fetches the UISlider on its own object at Start.
 */
using UnityEngine;

public class TowerHPProgressBar : MonoBehaviour
{
    public GameObject m_castle;
    Actor m_towerActor = null;
 
    UISlider m_slider;

	// Use this for initialization
	void Start()
	{
        m_slider = gameObject.GetComponent<UISlider>();

    }

	// Update is called once per frame
	void Update()
	{

	}
}
