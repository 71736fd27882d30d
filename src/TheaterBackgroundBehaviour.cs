/*
 * MonoBehaviour with an empty constructor and empty Start and Update.
 */
using UnityEngine;

public class TheaterBackgroundBehaviour : MonoBehaviour {
	public TheaterBackgroundBehaviour() {
	}

	void Start () {
	}
	
	void Update () {
	}
}
