/*
 * Eases this object toward a target with Vector3.SmoothDamp while keeping its own z, in LateUpdate
 * or, when useFixedUpdate is set, in FixedUpdate. The goal is the target's x and y minus offset,
 * shifted by half the camera height for the BottomCenter and TopCenter anchors.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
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

	public Transform target;
	public float smoothDampTime = 0.2f;
	public Vector3 offset;

	[HideInInspector]
	public new Transform transform;
	public bool useFixedUpdate = false;

	/// <summary>
	/// Carries SmoothDamp's velocity from one call to the next, which keeps the easing continuous.
	/// </summary>
	private Vector3 _smoothDampVelocity;
	private Vector3 _targetPosition;
	public Anchor anchor = Anchor.Center;
	public bool onlyUp = false;
	public bool constrainX = false;

	#region MonoBehaviour

	void Awake()
	{
		transform = gameObject.transform;
	}

	void LateUpdate()
	{
		if (!useFixedUpdate)
			updateCameraPosition();
	}

	void FixedUpdate()
	{
		if (useFixedUpdate)
			updateCameraPosition();
	}


	private void updateCameraPosition()
	{
		// get camera dimensions
		float cameraHeight = GetHeight ();

		if (anchor == Anchor.BottomCenter)
			_targetPosition = new Vector3 (target.position.x, cameraHeight / 2 + target.position.y, transform.position.z);
		else if (anchor == Anchor.TopCenter)
			_targetPosition = new Vector3 (target.position.x, target.position.y - cameraHeight / 2, transform.position.z);
		else
			_targetPosition = new Vector3 (target.position.x, target.position.y, transform.position.z);

		_targetPosition = _targetPosition - offset;

		if (onlyUp) {
			// With onlyUp, the object holds still while it is above the goal, and the velocity is
			// left unchanged.
			if (transform.position.y > _targetPosition.y)
				return;
		}

		if (constrainX)
			_targetPosition.x = transform.position.x;

		transform.position = Vector3.SmoothDamp( transform.position, _targetPosition, ref _smoothDampVelocity, smoothDampTime );
	}

	public void UpdateCamera(){

	}

	float GetHeight(){
		return 2f * camera.orthographicSize;
	}

	#endregion
}
