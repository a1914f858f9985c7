using UnityEngine;

/// <summary>
/// Keeps its object at an anchor of a Camera2D. Root2D calls UpdateAnchor at start.
/// </summary>
public class Anchor2D : MonoBehaviour {
	public Camera2D camera2D;
	public Camera2D.Anchor anchor = Camera2D.Anchor.Center;

	public void UpdateAnchor(){
		// Without an assigned camera the first Camera2D in the scene is used.
		if (camera2D == null)
			camera2D = FindObjectOfType<Camera2D> ();

		// The top and bottom anchors are the edges of the camera's view; others its centre.
		Vector3 p = camera2D.transform.position;
		float halfHeight = camera2D.GetHeight () / 2f;
		if (anchor == Camera2D.Anchor.BottomCenter)
			p.y -= halfHeight;
		else if (anchor == Camera2D.Anchor.TopCenter)
			p.y += halfHeight;

		transform.position = new Vector3 (p.x, p.y, transform.position.z);
	}
}
