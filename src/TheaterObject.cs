/*
 * Abstract theater element whose Init, Update, OnEnable and OnDisable hooks do nothing by default.
 */
using UnityEngine;

public abstract class TheaterObject {

	public TheaterObject() {
	}

	public virtual void Init() {
	}

	public virtual void Update() {
	}

	public virtual void OnEnable() {
	}

	public virtual void OnDisable() {
	}
}
