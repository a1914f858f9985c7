/*
 * Sets an orthographic camera's size from scale times the screen's height-to-width ratio, then
 * moves it to the chosen anchor. This runs once at Start, or every frame, in the editor too, when
 * onlyOnStart is false.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Camera2D : MonoBehaviour {
	public enum Anchor {
		TopLeft = 0,
		TopCenter = 1,
		TopRight = 2,
		CenterLeft = 3,
		Center = 4,
		CenterRight = 5,
		BottomLeft = 6,
		BottomCenter = 7,
		BottomRight= 8
	};

	public float yOffset = 0;
	public float scale = 1f;
	public bool onlyOnStart = true;
	public Anchor anchor = Anchor.Center;

	void Start(){
		UpdateCamera ();
	}

	public void UpdateCamera(){
		camera.orthographicSize = scale * (camera.GetScreenHeight () / camera.GetScreenWidth ());
		transform.position = GetPositionAtAnchor (anchor, true);
	}

	void Update () {
		if (!onlyOnStart)
			UpdateCamera ();
	}

	public float GetHeight(){
		return 2f * camera.orthographicSize;
	}

	public Vector3 GetPositionAtAnchor (Anchor a){
		return GetPositionAtAnchor (a, false);
	}

	public Vector3 GetPositionAtAnchor (Anchor a, bool local){
		// get camera dimensions
		float cameraHeight = GetHeight();
		float _yPos = transform.position.y;
		if (local)
			_yPos = 0;

		// Only BottomCenter and TopCenter change y; every other anchor returns the current
		// position. Example: orthographicSize 5 gives height 10, so BottomCenter with local true
		// and yOffset 0 gives y = 5, putting the view's bottom edge at y 0.
		if (a == Anchor.BottomCenter)
			return new Vector3 (transform.position.x, cameraHeight / 2 + yOffset + _yPos, transform.position.z);
		
		if (a == Anchor.TopCenter)
			return new Vector3 (transform.position.x, cameraHeight / 2 * -1 + yOffset + _yPos, transform.position.z);

		return transform.position;
	}
}
