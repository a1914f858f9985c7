/*
 * Every frame, in the editor too, scales orthographic size by the screen's height-to-width ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FixedCameraWidth : MonoBehaviour {
	public float scale = 1f;
	
	void Update () {
		camera.orthographicSize = scale * (camera.GetScreenHeight() / camera.GetScreenWidth());
	}
}
