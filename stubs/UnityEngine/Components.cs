// Stand-in for the Unity engine: the built-in components the game uses (camera, colliders, audio, animation, UI text).
namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5;

		// Orthographic: the screen's height spans 2 * orthographicSize world units around the camera.
		public Ray ScreenPointToRay(Vector3 position) {
			float half = Screen.height / 2f;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) / half * orthographicSize, (position.y - half) / half * orthographicSize, 0);
			return new Ray(transform.position + offset, transform.rotation * Vector3.forward);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	// Physics sends OnTriggerEnter(Collider) to both objects when two of these start to overlap.
	public class SphereCollider : Collider {
		public float radius { get; set; } = 0.5f;
	}

	public class AudioClip : Object {
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	// Plays nothing: prints a line and reports isPlaying for the clip's length in unscaled time.
	public class AudioSource : Behaviour {
		float end = float.NegativeInfinity;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool isPlaying => clip != null && Time.realtimeSinceStartup < end;
		public void Play() {
			if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			if (clip == null) return;
			System.Console.WriteLine("[audio] play " + clip.name);
			end = Time.realtimeSinceStartup + clip.length;
		}
		public void Stop() => end = float.NegativeInfinity;
	}

	// Has no clips: any Play plays for a short fixed time of scaled time.
	public class Animation : Behaviour {
		const float Length = 0.5f;
		float end = float.NegativeInfinity;
		public bool isPlaying => Time.time < end;
		public bool Play() { end = Time.time + Length; return true; }
		public bool Play(string animation) => Play();
		public void Stop() => end = float.NegativeInfinity;
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text { get; set; } = "";
	}
}
