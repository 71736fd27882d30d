/*
 * MonoBehaviour whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class TheaterActor : MonoBehaviour {
	public TheaterActor() {
	}

	void Start () {
	}
	
	void Update () {
	}
}
