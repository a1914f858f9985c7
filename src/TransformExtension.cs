/*
 * Extension helpers for transforms and GameObjects. Most overwrite one axis of a transform's
 * position, local position, local scale or Euler rotation and keep the other two. Others set the
 * active flag of a GameObject's children, or place a transform between two points by a frame-based
 * step.
 */
using UnityEngine;

public static class TransformExtension {
	/// <summary>
	/// Vector3 is a struct, so a single component of transform.position can't be assigned in place;
	/// each setter rebuilds and reassigns the whole vector.
	/// </summary>
	public static void SetX(this Transform transform, float v) {
		transform.position = new Vector3(v, transform.position.y, transform.position.z);
	}
	
	public static void SetY(this Transform transform, float v) {
		transform.position = new Vector3(transform.position.x, v, transform.position.z);
	}	
	
	public static void SetLocalScaleX(this Transform transform, float x) {
		transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
	}
	
	public static void SetLocalScaleY(this Transform transform, float y) {
		transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
	}
	
	public static void SetLocalRotationX(this Transform transform, float x) {
		transform.localEulerAngles = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
	}
	
	public static void SetLocalRotationZ(this Transform transform, float z) {
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
	}
	
	public static void SetRotationZ(this Transform transform, float z) {
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
	}
	
	public static void SetLocalX(this Transform transform, float v) {
		transform.localPosition = new Vector3(v, transform.localPosition.y, transform.localPosition.z);
	}
	
	public static void SetLocalY(this Transform transform, float v) {
		transform.localPosition = new Vector3(transform.localPosition.x, v, transform.localPosition.z);
	}
	
	public static void SetLocalZ(this Transform transform, float z) {
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
	}
	
	/// <summary>
	/// Iterating a Transform yields only its immediate children. Deeper descendants keep their own
	/// active flag, though they are inactive in the hierarchy whenever their parent is.
	/// </summary>
	public static void SetActiveChildrenRecursively(this GameObject obj, bool v) {
		foreach (Transform child in obj.transform) {
			child.gameObject.SetActive(v);
		}
	}
	
	/// <summary>
	/// Lerp clamps t to 0..1. With speed 2 and deltaTime 0.02, step is 0.04, so the position is set
	/// 4% of the way from startPos to endPos; the result depends only on these arguments, not on
	/// the current position.
	/// </summary>
	public static void MoveObject(this Transform transform, Vector3 startPos, Vector3 endPos, float speed) {
		float step = Time.deltaTime * speed;
		transform.position = Vector3.Lerp(startPos, endPos, step);
	}
}
