/*
 * Keeps damage effect objects in a list and destroys each one after it has become inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour
{
	static ParticleManager m_instance;
	public static ParticleManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(ParticleManager)) as ParticleManager;
				if (m_instance == null)
				{
					GameObject go = new GameObject("ParticleManager", typeof(ParticleManager));
					m_instance = go.GetComponent<ParticleManager>();
				}
			}

			return m_instance;
		}
	}

	List<GameObject> m_damageList = new List<GameObject>();

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// Removing from the list ends the foreach loop, because continuing would invalidate the
		// enumerator. At most one finished effect is removed per frame, so three inactive effects
		// take three frames to clear.
		foreach (GameObject go in m_damageList)
		{
			if (go.activeInHierarchy == false)
			{
				Destroy(go);
				m_damageList.Remove(go);
				break;
			}
		}
	}

	public void SpawnDamage(Vector3 position, int damage)
	{
	}
}
