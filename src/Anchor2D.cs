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

		transform.position = camera2D.GetPositionAtAnchor (anchor);
	}
}
