// Stand-in for the Unity engine: Transform. A child's position is its parent's position plus the parent's
// scale times its localPosition; rotations compose but do not move children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentInternal;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		// Setting the parent keeps the world position, rotation and scale, as the engine does.
		public Transform parent { get { return parentInternal; } set { SetParent(value, true); } }
		public void SetParent(Transform parent, bool worldPositionStays = true) {
			if (ReferenceEquals(parent, parentInternal)) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Engine.Change(gameObject, () => {
				if ((object)parentInternal != null) parentInternal.children.RemoveAll(t => ReferenceEquals(t, this));
				parentInternal = parent;
				if ((object)parent != null) parent.children.Add(this);
			});
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			localScale = (object)parent == null ? scale : Divide(scale, parent.lossyScale);
		}

		public Vector3 position {
			// Unity also rotates localPosition by the parent's rotation when it gives the world
			// position. This stub only scales localPosition and adds it, and the setter below
			// inverts just that.
			get { Transform p = parentInternal; return (object)p == null ? localPosition : p.position + Vector3.Scale(p.lossyScale, localPosition); }
			set { Transform p = parentInternal; localPosition = (object)p == null ? value : Divide(value - p.position, p.lossyScale); }
		}
		public Vector3 lossyScale {
			get { return (object)parentInternal == null ? localScale : Vector3.Scale(parentInternal.lossyScale, localScale); }
		}
		public Quaternion rotation {
			get { return (object)parentInternal == null ? localRotation : parentInternal.rotation * localRotation; }
			set { localRotation = (object)parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		static Vector3 Divide(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
	}
}
