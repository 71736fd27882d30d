/*
 * Animates a dropped item or coin: it flies sideways and up under gravity until its height reaches
 * zero. Then, once SelfDestroy has been called, it waits a second, rises while fading its mesh,
 * and destroys itself. SetInfo chooses the sideways speed by drop index and stores the value the
 * drop carries.
 */
using UnityEngine;
using System.Collections;

public class DropItemObject : MonoBehaviour {
	public enum State
	{
		Move,
		Land,
		Destroy
	}
	
	public enum Type
	{
		Item,
		Coin
	}

	public Type m_type;

	public GameObject m_mesh;

	private State m_state;
	
	private float m_velY = 20.0f;
	private float m_accY = -70.0f;
	
	/// <summary>
	/// Alternates right and left with growing speed so successive drops spread out; SetInfo clamps
	/// larger indices to the last entry, -6.
	/// </summary>
	private float[] m_velXTable = new float[]{ 0.0f, 1.0f, -1.0f, 2.0f, -2.0f, 3.0f, -3.0f, 4.0f, -4.0f, 5.0f, -5.0f, 6.0f, -6.0f};
	private float m_velX = 0.0f;
	
	[System.NonSerialized]
	public int m_value;
	
	private bool m_selfDestroy = false;
	
	// Use this for initialization
	void Start () 
	{
		m_state = State.Move;
		m_mesh.renderer.material.color = Color.white;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (m_state == State.Move)
		{
			// Upward speed starts at 20 and loses 70 per second, so the rise peaks about 0.29
			// seconds after spawn.
			m_velY += m_accY * Time.deltaTime;
			
			float movePosX = transform.position.x + (m_velX * Time.deltaTime) * 2.0f;
			float movePosY = transform.position.y + (m_velY * Time.deltaTime);

			// Landing is at world height 0, whatever height the drop began at.
			if (movePosY < 0)
			{
				m_state = State.Land;
				movePosY = 0;
            }

			transform.position = new Vector3(movePosX, movePosY, transform.position.z);
		}
		else if (m_state == State.Land)
		{
			if (m_selfDestroy)
			{
				StartCoroutine(DestroyCoroutine());
			}
		}
		else if (m_state == State.Destroy)
		{
			float movePosY = transform.position.y + (2 * Time.deltaTime);

			m_mesh.renderer.material.color = new Color(
					m_mesh.renderer.material.color.r,
					m_mesh.renderer.material.color.g,
					m_mesh.renderer.material.color.b,
					m_mesh.renderer.material.color.a - Time.deltaTime);

			transform.position = new Vector3(transform.position.x, movePosY, transform.position.z);
		}
	}

	public void SetInfo(int index, int value)
	{
		if (index >= m_velXTable.Length)
        {
			index = m_velXTable.Length-1;
 		}
		
		m_velX = m_velXTable[index];
		m_state = State.Move;

		m_value = value;
	}

	public void SelfDestroy()
	{
		m_selfDestroy = true;
	}
	
	private IEnumerator DestroyCoroutine()
	{
		yield return new WaitForSeconds(1.0f);
		
		m_state = State.Destroy;

		yield return new WaitForSeconds(1.1f);
		
		DestroyObject(gameObject);
	}
}
