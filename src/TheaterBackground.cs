/*
 * MonoBehaviour with an empty constructor, Start and Update.
 */
using UnityEngine;

public class TheaterBackground : MonoBehaviour {
	public TheaterBackground() {
	}

	void Start () {
	}

	void Update () {
	}
}
