using UnityEngine;

/// <summary>
/// MonoBehaviour whose constructor, Start and Update contain no code.
/// </summary>
public class TheaterUI : MonoBehaviour {
	public TheaterUI() {
	}

	void Start () {
	}
	
	void Update () {
	}
}
