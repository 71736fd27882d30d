/*
 * Tower HP bar that fetches the UISlider on its own object and the castle's actor at Start, and
 * shows the castle's hp every frame.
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
        m_towerActor = m_castle.GetComponent<Actor>();
    }

	// Update is called once per frame
	void Update()
	{
        m_slider.value = m_towerActor.m_hp.value / m_towerActor.m_max_hp;
	}
}
