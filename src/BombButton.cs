/*
 * Bomb button that on Start finds its Background and Foreground children, hides the background and
 * sets the foreground sprite fully filled. A click fires the bomb when its cooldown allows.
 */
using UnityEngine;
using System.Collections;
public class BombButton : MonoBehaviour
{

	private UISprite m_foregroundSprite;
	private GameObject m_background;
	// Use this for initialization
	void Start()
	{
		// FindChild looks among direct children by name; a missing child is skipped and leaves its
		// field null.
		Transform trans = this.gameObject.transform.FindChild("Background");
		if (trans != null)
		{
			m_background = trans.gameObject;
			m_background.SetActive(false);
		}

		trans = this.gameObject.transform.FindChild("Foreground");
		if (trans != null)
		{
			m_foregroundSprite = trans.gameObject.GetComponent<UISprite>();
			m_foregroundSprite.fillAmount = 1f;
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

    IEnumerator DoFire()
    {
        float increasePosX = 0;
        Vector3 pos = new Vector3();
        pos.y = 260f;
        pos.z = -2f;

		yield return new WaitForSeconds(0.2f);

        pos.x += increasePosX;
    }

    void OnClick()
	{
		if (ActorManager.Instance.GetControlActor().m_gamePlayerInfo.UseBomb(Time.time))
		{
			StartCoroutine(DoFire());
		}
	}
}
