using UnityEngine;

/// <summary>
/// MonoBehaviour with nothing in its constructor, Start or Update.
/// </summary>
public class TheaterParticle : MonoBehaviour {
	public TheaterParticle() {
	}

	void Start () {
	}
	
	void Update () {
	}
}
