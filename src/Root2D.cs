using UnityEngine;

// Place on root GameObject of entire scene
// Updates the camera and 2d anchors when size changes (assigned at Start())
public class Root2D : MonoBehaviour {
	public Camera2D[] cameras;
	public Anchor2D[] anchors;

	void Start(){
		// Inspector values are replaced here. Inactive children are not found.
		cameras = GetComponentsInChildren<Camera2D> ();
		foreach (Camera2D camera in cameras) {
			camera.UpdateCamera();
		}

		anchors = GetComponentsInChildren<Anchor2D> ();
		foreach (Anchor2D anchor in anchors) {
			anchor.UpdateAnchor();
		}
	}

	void Update () {
	
	}
}
