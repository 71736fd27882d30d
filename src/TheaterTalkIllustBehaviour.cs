/*
 * Shows up to three speaker portraits, at left, centre and right, under this object. SetInfo
 * swaps, shrinks or clears the other portraits, loads the named prefab from Resources when needed
 * and grows it into place. Disabling the object destroys them all.
 */
using UnityEngine;

public class TheaterTalkIllustBehaviour : MonoBehaviour {
	public enum Position : int {
		Left,
		Center,
		Right,
	}

	/// <summary>
	/// Both arrays are indexed by the Position value, and an empty name marks a free slot.
	/// </summary>
	private TheaterIllustControl[] m_illust = new TheaterIllustControl[3];
	private string[] m_illustName = new string[3];

	public TheaterTalkIllustBehaviour() {
	}

	void Start () {
	}
	
	void Update () {
	}

	void OnDisable() {
		for( int i=0; i<m_illust.Length; i++ ) {
			if( m_illust[i] != null ) {
				GameObject.DestroyObject( m_illust[i].gameObject );
				m_illust[i] = null;
				m_illustName[i] = string.Empty;
			}
		}
	}

	public void SetInfo( Position position, string name, bool continuous ) {
		// A different portrait already in this position is destroyed before anything else happens.
		if( m_illust[(int)position] != null && m_illustName[(int)position] != name ) {
			GameObject.DestroyObject( m_illust[(int)position].gameObject );
			m_illust[(int)position] = null;
			m_illustName[(int)position] = string.Empty;
		}

		if( continuous ) {
			for( int i=0; i<m_illust.Length; i++ ) {
				if( m_illust[i] != null ) {
					TweenScale.Begin( m_illust[i].gameObject, 0.1f, new Vector3( 0.8f, 0.8f, 1.0f ) );
				}
			}
		}
		else {
			// Without continuous, every portrait is removed, even one with the same name, so that
			// portrait is loaded again below.
			for( int i=0; i<m_illust.Length; i++ ) {
				if( m_illust[i] != null ) {
					GameObject.DestroyObject( m_illust[i].gameObject );
					m_illust[i] = null;
					m_illustName[i] = string.Empty;
				}
			}
		}

		// An empty name only clears portraits and adds no new one.
		if( name.Length <= 0 ) return;

		GameObject newIllust = null;

		if( m_illustName[(int)position] != name ) {
			newIllust = (GameObject)GameObject.Instantiate( Resources.Load( string.Format( "Theater/Illust/{0}", name ) ) );
			m_illust[(int)position] = newIllust.GetComponent<TheaterIllustControl>();
			m_illustName[(int)position] = name;

			newIllust.transform.parent = this.transform;
			// New portraits start at 0.6 scale and the tween below grows them to 1.0. Kept
			// portraits grow back from 0.8.
			m_illust[(int)position].transform.localScale = new Vector3( 0.6f, 0.6f, 1.0f );
		}

		Vector3 pos = Vector3.zero;

		switch( position ) {
		case Position.Left:
			pos = new Vector3( -320, -288, 0 );
			m_illust[(int)position].flip = false;
			break;
		case Position.Center:
			pos = new Vector3(    0, -288, 0 );
			m_illust[(int)position].flip = false;
			break;
		case Position.Right:
			pos = new Vector3(  320, -288, 0 );
			// Only the right-hand portrait is mirrored.
			m_illust[(int)position].flip = true;
			break;
		}

		m_illust[(int)position].transform.localPosition = pos;
		TweenScale.Begin( m_illust[(int)position].gameObject, 0.1f, Vector3.one );
	}
}
