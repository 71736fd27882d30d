/*
 * Makes the attached camera render a depth texture unless it already has a depth mode.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {
	void Start() {
		Set();
	}

	void Set() {
		if(camera.depthTextureMode == DepthTextureMode.None) {
			camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
