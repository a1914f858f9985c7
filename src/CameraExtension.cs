using UnityEngine;

public static class CameraExtension {
	/// <summary>
	/// The screen size in pixels, as float so that ratios of the two are not truncated.
	/// </summary>
	public static float GetScreenWidth(this Camera camera) {
		return Screen.width;
	}
	
	public static float GetScreenHeight(this Camera camera) {
		return Screen.height;
	}
}
