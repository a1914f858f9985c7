// Stand-in for the Unity engine: the player loop. Engine's public members are the host surface (scenes, frames,
// input, pause, reachability, screen, reset); the rest runs life-cycle messages, invokes, coroutines and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const int Seed = 12345;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Action> posted = new List<Action>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool loading, inFrame, loadedOnce;
		static string pendingLoad;

		// ---- Host surface ----

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool quitRequested { get; internal set; }

		// build creates the scene's objects; no Awake/OnEnable runs until it returns.
		public static void RegisterScene(string name, Action build) {
			int i = scenes.FindIndex(s => s.Key == name);
			if (i >= 0) scenes[i] = new KeyValuePair<string, Action>(name, build);
			else scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Frame(float deltaTime) {
			inFrame = true;
			try {
				Time.frameCount++;
				Time.realtimeSinceStartup += deltaTime;
				Time.deltaTime = deltaTime * Time.timeScale;
				Time.time += Time.deltaTime;
				Action[] actions = posted.ToArray();
				posted.Clear();
				foreach (Action a in actions) Guard(a);
				behaviours.RemoveAll(b => b.destroyed);
				for (int i = 0; i < behaviours.Count; i++) {
					Behaviour b = behaviours[i];
					if (b.on && !b.started) { b.started = true; Call(b, "Start", null, false); }
				}
				if (Time.deltaTime > 0) Each("FixedUpdate");
				Each("Update");
				RunInvokes();
				RunCoroutines();
				Each("LateUpdate");
				CheckTriggers();
				Input.keysDown.Clear();
			} finally {
				inFrame = false;
			}
			if (pendingLoad != null) {
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		// As a native plug-in's message: runs at the start of the next frame.
		public static void Post(Action action) => posted.Add(action);
		public static void KeyDown(KeyCode key) => Input.keysDown.Add(key);
		public static void SetTouch(Vector2 position) { Input.touching = true; Input.touchPosition = position; }
		public static void EndTouch() => Input.touching = false;
		public static void SetMouse(Vector3 position, bool buttonDown) { Input.mousePosition = position; Input.mouseDown = buttonDown; }
		public static void ApplicationPause(bool paused) => SendAll("OnApplicationPause", paused, true);
		public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

		public static void Reset() {
			for (int pass = 0; pass < 10 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray()) if ((object)go.transform.parentInternal == null) Destroy(go);
			objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear(); posted.Clear(); touching.Clear();
			loading = inFrame = loadedOnce = false;
			pendingLoad = null;
			Time.deltaTime = Time.time = Time.realtimeSinceStartup = Time.frameCount = 0;
			Time.timeScale = 1;
			Input.keysDown.Clear();
			Input.touching = Input.mouseDown = false;
			Input.mousePosition = Vector3.zero;
			SetScreenSize(1280, 720);
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			quitRequested = false;
			Application.targetFrameRate = -1;
			PlayerPrefs.Reset();
			Random.generator = new System.Random(Seed);
		}

		// ---- Scenes ----

		internal static void LoadLevel(string name) {
			if (inFrame) pendingLoad = name;
			else Load(name);
		}

		static void Load(string name) {
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && (object)go.transform.parentInternal == null && !go.keep && (go.hideFlags & HideFlags.DontSave) == 0) Destroy(go);
			int mark = objects.Count;
			loading = true;
			try { scenes[index].Value(); } finally { loading = false; }
			// Every object of the scene exists before the first Awake; then each active one wakes in creation order.
			foreach (GameObject go in objects.Skip(mark).ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b && !b.destroyed && !go.destroyed && go.activeInHierarchy) Activate(b);
			if (loadedOnce) SendAll("OnLevelWasLoaded", index, true);
			loadedOnce = true;
		}

		// ---- Objects and life cycle ----

		internal static Object[] FindAll(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			Object[] array = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array[i] = found[i];
			return array;
		}

		internal static void Activate(Behaviour b) {
			if (loading) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			if (b.enabled && !b.on && !b.destroyed && b.gameObject.activeInHierarchy) { b.on = true; Call(b, "OnEnable", null, false); }
		}

		internal static void Deactivate(Behaviour b) {
			if (b.on) { b.on = false; Call(b, "OnDisable", null, false); }
		}

		static List<GameObject> Subtree(GameObject go) {
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++) foreach (Transform t in list[i].transform.children) list.Add(t.gameObject);
			return list;
		}

		// Applies a change of active state or parent, then wakes/enables or disables whatever it turned on or off.
		internal static void Change(GameObject root, Action change) {
			List<GameObject> tree = Subtree(root);
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < tree.Count; i++) {
				GameObject go = tree[i];
				if (go.destroyed || before[i] == go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					if (!(c is Behaviour b) || b.destroyed) continue;
					if (go.activeInHierarchy) Activate(b);
					else { StopCoroutines(k => ReferenceEquals(k.owner, b)); Deactivate(b); }
				}
			}
		}

		// Immediate: OnDisable first, then OnDestroy; afterwards the object compares equal to null.
		internal static void Destroy(Object obj) {
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject root) {
				if (root.dying) return;
				root.dying = true;
				List<GameObject> tree = Subtree(root);
				List<Behaviour> all = tree.SelectMany(g => g.components.OfType<Behaviour>()).ToList();
				foreach (Behaviour b in all) Forget(b);
				foreach (Behaviour b in all) Deactivate(b);
				foreach (Behaviour b in all) if (b.awoken) Call(b, "OnDestroy", null, false);
				foreach (GameObject go in tree) {
					go.destroyed = true;
					foreach (Component c in go.components) c.destroyed = true;
				}
				objects.RemoveAll(g => g.destroyed);
				Transform parent = root.transform.parentInternal;
				if ((object)parent != null) parent.children.RemoveAll(t => ReferenceEquals(t, root.transform));
			} else if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
			} else if (obj is Component c) {
				if (c is Behaviour b) {
					Forget(b);
					Deactivate(b);
					if (b.awoken) Call(b, "OnDestroy", null, false);
				}
				c.destroyed = true;
				c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
			} else obj.destroyed = true;
		}

		static void Forget(Behaviour b) {
			StopCoroutines(k => ReferenceEquals(k.owner, b));
			invokes.RemoveAll(v => ReferenceEquals(v.target, b));
		}

		static void Each(string message) {
			int n = behaviours.Count;
			for (int i = 0; i < n; i++) {
				Behaviour b = behaviours[i];
				if (b.on && b.started) Call(b, message, null, false);
			}
		}

		// OnApplicationPause, OnApplicationQuit, OnLevelWasLoaded: to every active, enabled behaviour.
		internal static void SendAll(string message, object value, bool hasValue) {
			foreach (Behaviour b in behaviours.ToArray()) if (b.on && !b.destroyed) Call(b, message, value, hasValue);
		}

		internal static void Send(GameObject go, string message, object value, bool hasValue, SendMessageOptions options) {
			bool received = false;
			if (go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed) received |= Call(m, message, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + message + " has no receiver!");
		}

		// Calls the named method, private ones too, declared by the behaviour's class or its bases in the game.
		// With a value it takes the one-parameter overload if there is one, else the parameterless one.
		internal static bool Call(Behaviour b, string name, object value, bool hasValue) {
			MethodInfo m = (hasValue ? Method(b.GetType(), name, 1) : null) ?? Method(b.GetType(), name, 0);
			if (m == null) return false;
			try {
				m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
			} catch (Exception e) {
				Debug.LogException(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
			}
			return true;
		}

		static MethodInfo Method(Type type, string name, int parameters) {
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.ContainsGenericParameters);
			return methods[(type, name, parameters)] = found;
		}

		static void Guard(Action action) {
			try { action(); } catch (Exception e) { Debug.LogException(e); }
		}

		// ---- Invoke / InvokeRepeating (scaled time) ----

		internal sealed class Invocation {
			internal readonly MonoBehaviour target;
			internal readonly string method;
			internal readonly bool repeat;
			internal readonly float rate;
			internal float time;
			internal Invocation(MonoBehaviour target, string method, float time, bool repeat, float rate) {
				this.target = target; this.method = method; this.time = time; this.repeat = repeat; this.rate = rate;
			}
		}

		static void RunInvokes() {
			foreach (Invocation v in invokes.Where(v => v.time <= Time.time).OrderBy(v => v.time).ToArray()) {
				while (invokes.Contains(v) && v.time <= Time.time) {
					if (!v.repeat) invokes.Remove(v);
					else v.time = v.rate > 0 ? v.time + v.rate : Time.time + 1e-6f;
					if (!Call(v.target, v.method, null, false))
						Debug.LogError("Trying to Invoke method: " + v.target.GetType().Name + "." + v.method + " couldn't be called.");
					if (!v.repeat || v.rate <= 0) break;
				}
			}
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which) {
			foreach (Coroutine c in coroutines) if (which(c)) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine c) {
			try {
				if (!c.routine.MoveNext()) { c.done = true; return; }
			} catch (Exception e) {
				c.done = true;
				Debug.LogException(e);
				return;
			}
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
			else if (c.wait is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
		}

		// null / a number resume the next frame, WaitForSeconds in scaled time, a WWW when done, a Coroutine when it ends.
		static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || Time.frameCount <= c.frame) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool ready = c.wait is WaitForSeconds ? Time.time >= c.until : c.wait is Coroutine k ? k.done : !(c.wait is WWW w) || w.isDone;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- Triggers: enabled sphere colliders on active objects ----

		static void CheckTriggers() {
			List<SphereCollider> spheres = new List<SphereCollider>();
			foreach (GameObject go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is SphereCollider s && s.enabled && !s.destroyed) spheres.Add(s);
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			List<(SphereCollider, SphereCollider)> entered = new List<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < spheres.Count; i++)
				for (int j = i + 1; j < spheres.Count; j++) {
					SphereCollider a = spheres[i], b = spheres[j];
					if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) >= Radius(a) + Radius(b)) continue;
					(int, int) key = (a.GetInstanceID(), b.GetInstanceID());
					now.Add(key);
					if (!touching.Contains(key)) entered.Add((a, b));
				}
			touching = now;
			foreach ((SphereCollider a, SphereCollider b) in entered) {
				if (a.destroyed || b.destroyed) continue;
				Send(a.gameObject, "OnTriggerEnter", b, true, SendMessageOptions.DontRequireReceiver);
				if (!a.destroyed && !b.destroyed) Send(b.gameObject, "OnTriggerEnter", a, true, SendMessageOptions.DontRequireReceiver);
			}
		}

		static float Radius(SphereCollider s) {
			Vector3 l = s.transform.lossyScale;
			return s.radius * Math.Max(Math.Abs(l.x), Math.Max(Math.Abs(l.y), Math.Abs(l.z)));
		}
	}
}
