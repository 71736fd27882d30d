/*
 * Keeps a health slider under its target actor every frame and turns itself off once the target is
 * null.
 */
using UnityEngine;

public class UIHudHP : MonoBehaviour {
    UISlider m_slider;

	// Use this for initialization
	void Start () {
        m_slider = GetComponent<UISlider>();
        // SetTarget must run before Start, as Refresh reads the target with no null check.
        Refresh();
	}
	
	// Update is called once per frame
	void Update () {
        if (m_targetActor != null)
        {
            Refresh();
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    public void SetTarget(Actor actor)
    {
        m_targetActor = actor;
    }

    public Actor m_targetActor { get; protected set; }

    void Refresh()
    {
        Vector3 pos = m_targetActor.transform.position;
        pos.y -= 20.0f;
        transform.position = pos;

        int maxHp = m_targetActor.m_max_hp;
        float hp = m_targetActor.m_hp.value;

        // For example, 30 of 120 HP gives 0.25. The bar is made invisible at full or zero HP.
        m_slider.value = (float)hp / maxHp; 

        if (hp == maxHp || hp == 0)
        {
            m_slider.alpha = 0.0f;
        }
        else
        {
            m_slider.alpha = 1.0f;
        }

    }
}
