/*
 * Abstract stage holding a map index, with empty virtual Init and Update hooks.
 */
using UnityEngine;

public abstract class StageBase {
	public int m_mapIndex { get; protected set; }

	public StageBase() {
	}

	public virtual void Init() {
	}

	public virtual void Update() {
	}
}
