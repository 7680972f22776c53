/*
 * Engine stand-in (not the engine): the host side that Unity's player loop would be. It keeps the
 * one world of objects and runs it frame by frame on virtual time (a frame is 1/60 s): pending
 * scene load, Start, FixedUpdate and 2D physics, Update, Invokes and coroutines, LateUpdate, then
 * the objects destroyed this frame. Tests and the start program drive it through Reset, Frame,
 * Run and the input calls, and read Log: every line that Debug.Log and the stand-ins print.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public static class Host {
		/// <summary>
		/// Every frame advances exactly 1/60 s of unscaled time, unlike Unity, where the frame time
		/// follows the real clock.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		public static readonly List<string> Log = new List<string> ();

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry> ();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>> ();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> (new PairComparer ());

		internal static double time, realtime;
		internal static int frame;
		internal static float timeScale = 1f, deltaTime, unscaledDeltaTime;
		internal static string sceneName = "", pendingScene;
		internal static int sceneIndex = -1, pendingIndex;
		internal static Vector3 mousePosition;
		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode> (), keysDown = new HashSet<KeyCode> (), keysPending = new HashSet<KeyCode> ();
		internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3], mouseDownPending = new bool[3], mouseUpPending = new bool[3];

		/// <summary>An empty world: time 0, timeScale 1, no input, no prefs, no scene.</summary>
		public static void Reset () {
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear (); coroutines.Clear (); invokes.Clear (); destroyQueue.Clear (); contacts.Clear (); Log.Clear ();
			time = realtime = 0; frame = 0; timeScale = 1f; deltaTime = unscaledDeltaTime = 0;
			sceneName = ""; pendingScene = null; sceneIndex = -1;
			mousePosition = Vector3.zero;
			keysHeld.Clear (); keysDown.Clear (); keysPending.Clear ();
			for (int i = 0; i < 3; i++) mouseHeld [i] = mouseDown [i] = mouseUp [i] = mouseDownPending [i] = mouseUpPending [i] = false;
			PlayerPrefs.DeleteAll ();
			Resources.cache.Clear ();
			Random.InitState (0);
		}

		public static void SetMouse (float x, float y) { mousePosition = new Vector3 (x, y, 0); }
		public static void MouseButton (int button, bool down) {
			if (mouseHeld [button] == down) return;
			mouseHeld [button] = down;
			if (down) mouseDownPending [button] = true; else mouseUpPending [button] = true;
		}
		/// <summary>The key is down for the next frame.</summary>
		public static void PressKey (KeyCode key) { keysPending.Add (key); }
		public static void HoldKey (KeyCode key, bool held) { if (held) keysHeld.Add (key); else keysHeld.Remove (key); }

		public static void Run (float seconds) {
			int frames = (int)Math.Ceiling (seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame ();
		}

		public static void Frame () {
			keysDown.Clear (); keysDown.UnionWith (keysPending); keysPending.Clear ();
			for (int i = 0; i < 3; i++) { mouseDown [i] = mouseDownPending [i]; mouseUp [i] = mouseUpPending [i]; mouseDownPending [i] = mouseUpPending [i] = false; }
			frame++;
			unscaledDeltaTime = FrameTime;
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			realtime += FrameTime;

			if (pendingScene != null) LoadPendingScene ();
			for (int pass = 0; pass < 4; pass++) {
				var toStart = Behaviours ().Where (b => !b.started).ToArray ();
				if (toStart.Length == 0) break;
				foreach (MonoBehaviour b in toStart) {
					if (!b.isActiveAndEnabled || b.started || b.destroyed) continue;
					b.started = true;
					CallMessage (b, "Start", null, true);
				}
			}
			// FixedUpdate runs exactly once per frame, unlike Unity, which runs it on its own
			// fixed timestep zero or more times per frame.
			Broadcast ("FixedUpdate");
			Physics ();
			Broadcast ("Update");
			RunInvokes ();
			RunCoroutines ();
			Broadcast ("LateUpdate");
			foreach (var entry in destroyQueue.Where (e => e.Value <= time + 1e-6).ToArray ()) {
				destroyQueue.Remove (entry);
				if (entry.Key) DestroyNow (entry.Key);
			}
			keysDown.Clear ();
			for (int i = 0; i < 3; i++) mouseDown [i] = mouseUp [i] = false;
		}

		internal static void Print (string line) { Log.Add (line); Console.WriteLine (line); }

		static IEnumerable<MonoBehaviour> Behaviours () {
			foreach (GameObject go in objects.ToArray ()) {
				if (!go || !go.activeInHierarchy) continue;
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ())
					if (b.enabled && b.awoken) yield return b;
			}
		}

		static void Broadcast (string message) {
			foreach (MonoBehaviour b in Behaviours ().ToArray ())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) CallMessage (b, message, null, false);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod (Type type, string name, int parameters) {
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue (type, out byName)) methodCache [type] = byName = new Dictionary<string, MethodInfo[]> ();
			MethodInfo[] found;
			if (!byName.TryGetValue (name, out found)) {
				var list = new List<MethodInfo> ();
				for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType)
					list.AddRange (t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where (m => m.Name == name && m.GetParameters ().Length <= 1 && !m.IsGenericMethod));
				byName [name] = found = list.ToArray ();
			}
			return found.FirstOrDefault (m => parameters < 0 || m.GetParameters ().Length == parameters) ?? found.FirstOrDefault ();
		}

		/// <summary>Calls the named method if the behaviour has it; an IEnumerator result runs as a coroutine.</summary>
		internal static bool CallMessage (MonoBehaviour target, string name, object arg, bool startCoroutine) {
			MethodInfo m = FindMethod (target.GetType (), name, arg == null ? 0 : 1);
			if (m == null) return false;
			object result = null;
			try {
				result = m.Invoke (target, m.GetParameters ().Length == 1 ? new [] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " in " + target.GetType ().Name + "." + name + "\n" + e.InnerException.StackTrace);
			}
			if (result is IEnumerator && (startCoroutine || name.StartsWith ("On"))) StartCoroutine (target, (IEnumerator)result, name);
			return true;
		}

		// ---- activation and destruction ----

		internal static void Awaken (Component c) {
			var mb = c as MonoBehaviour;
			if (mb != null && !mb.awoken) { mb.awoken = true; CallMessage (mb, "Awake", null, false); }
			var b = c as Behaviour;
			if (mb != null && b.enabled && !mb.destroyed && c.gameObject.activeInHierarchy) CallMessage (mb, "OnEnable", null, false);
		}

		internal static void ActivationChanged (GameObject go, bool nowActive) {
			foreach (Component c in go.components.ToArray ()) {
				if (c.destroyed) continue;
				if (nowActive) {
					if (go.activeInHierarchy) Awaken (c);
				} else if (c is MonoBehaviour) {
					var mb = (MonoBehaviour)c;
					if (mb.enabled && mb.awoken) CallMessage (mb, "OnDisable", null, false);
					StopCoroutines (co => co.owner == mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ())
				if (child.gameObject.active) ActivationChanged (child.gameObject, nowActive);
		}

		internal static void EnabledChanged (Behaviour b, bool enabled) {
			var mb = b as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) { Awaken (mb); return; }
			CallMessage (mb, enabled ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void ScheduleDestroy (Object obj, float t) { destroyQueue.Add (new KeyValuePair<Object, double> (obj, time + t)); }

		internal static void DestroyNow (Object obj) {
			var go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) ActivationChanged (go, false);
				DestroyTree (go);
				if (go.transform._parent != null) go.transform._parent.children.Remove (go.transform);
				return;
			}
			var c = obj as Component;
			if (c == null) { obj.destroyed = true; return; }
			if (c is Transform) { DestroyNow (c.gameObject); return; }
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && c.gameObject.activeInHierarchy && mb.enabled) CallMessage (mb, "OnDisable", null, false);
			DestroyComponent (c);
			c.gameObject.components.Remove (c);
		}

		static void DestroyTree (GameObject go) {
			foreach (Transform child in go.transform.children.ToArray ()) DestroyTree (child.gameObject);
			foreach (Component c in go.components.ToArray ()) DestroyComponent (c);
			go.destroyed = true;
			objects.Remove (go);
		}

		static void DestroyComponent (Component c) {
			var mb = c as MonoBehaviour;
			if (mb != null && mb.awoken) CallMessage (mb, "OnDestroy", null, false);
			c.destroyed = true;
			if (mb != null) { StopCoroutines (co => co.owner == mb); invokes.RemoveAll (i => i.target == mb); }
		}

		// ---- scenes ----

		internal static void RequestScene (string name, int index) { pendingScene = name; pendingIndex = index; }

		/// <summary>
		/// Loading a scene only destroys the old root objects and records the new name and index;
		/// no objects are built. In Unity, loading creates the objects that the scene holds.
		/// </summary>
		static void LoadPendingScene () {
			foreach (GameObject go in objects.ToArray ())
				if (go && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow (go);
			sceneName = pendingScene; sceneIndex = pendingIndex; pendingScene = null;
			Print ("Loaded scene: " + (sceneName.Length > 0 ? sceneName : "#" + sceneIndex));
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c) {
			c.waitingOn = null;
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e.GetType ().Name + ": " + e.Message + " in coroutine of " + c.owner.GetType ().Name + "\n" + e.StackTrace);
			}
			if (!more || c.done) { c.done = true; coroutines.Remove (c); return; }
			object y = c.routine.Current;
			c.stepFrame = frame;
			// Any yielded value other than WaitForSeconds, a Coroutine or an IEnumerator resumes
			// in the next frame's coroutine step. Unity handles some yield types differently, for
			// example resuming WaitForEndOfFrame later in the same frame.
			c.resumeAt = y is WaitForSeconds ? time + ((WaitForSeconds)y).seconds : 0;
			if (y is Coroutine) c.waitingOn = (Coroutine)y;
			else if (y is IEnumerator) c.waitingOn = StartCoroutine (c.owner, (IEnumerator)y, null);
		}

		static bool Ready (Coroutine c) {
			if (c.waitingOn != null) return c.waitingOn.done;
			if (frame <= c.stepFrame) return false;
			return time + 1e-6 >= c.resumeAt;
		}

		static void RunCoroutines () {
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove (c); continue; }
				if (Ready (c)) Step (c);
			}
		}

		internal static void StopCoroutines (Predicate<Coroutine> match) {
			foreach (Coroutine c in coroutines.Where (c => match (c)).ToArray ()) { c.done = true; coroutines.Remove (c); }
		}

		internal class InvokeEntry {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static void AddInvoke (MonoBehaviour target, string method, float delay, float rate) {
			invokes.Add (new InvokeEntry { target = target, method = method, due = time + delay, rate = rate });
		}

		static void RunInvokes () {
			foreach (InvokeEntry i in invokes.ToArray ()) {
				if (!invokes.Contains (i) || i.due > time + 1e-6) continue;
				if (!i.target) { invokes.Remove (i); continue; }
				if (i.rate > 0) i.due += i.rate; else invokes.Remove (i);
				if (!CallMessage (i.target, i.method, null, false))
					Debug.LogError ("Trying to Invoke method: " + i.target.GetType ().Name + "." + i.method + " couldn't be called.");
			}
		}

		// ---- 2D physics ----

		class PairComparer : IEqualityComparer<(Collider2D, Collider2D)> {
			public bool Equals ((Collider2D, Collider2D) a, (Collider2D, Collider2D) b) {
				return ReferenceEquals (a.Item1, b.Item1) && ReferenceEquals (a.Item2, b.Item2) || ReferenceEquals (a.Item1, b.Item2) && ReferenceEquals (a.Item2, b.Item1);
			}
			public int GetHashCode ((Collider2D, Collider2D) p) { return RuntimeHelpers.GetHashCode (p.Item1) ^ RuntimeHelpers.GetHashCode (p.Item2); }
		}

		static void Physics () {
			foreach (GameObject go in objects.ToArray ()) {
				if (!go || !go.activeInHierarchy) continue;
				var body = go.GetComponent<Rigidbody2D> ();
				if (body == null || body.isKinematic) continue;
				// Gravity is the only force applied, and bodies are never pushed apart: overlaps
				// only send messages. Unity's solver, by contrast, resolves contacts between
				// non-trigger colliders.
				body.velocity = body.velocity + new Vector2 (0, -9.81f * body.gravityScale * deltaTime);
				go.transform.position = go.transform.position + (Vector3)(body.velocity * deltaTime);
			}
			var colliders = objects.Where (g => g && g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider2D> ()).Where (c => c.enabled && !c.destroyed).ToList ();
			var now = new HashSet<(Collider2D, Collider2D)> (new PairComparer ());
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders [i].gameObject != colliders [j].gameObject && colliders [i].Overlaps (colliders [j])) now.Add ((colliders [i], colliders [j]));
			var before = contacts;
			contacts = now;
			foreach (var pair in before) if (!now.Contains (pair)) Contact (pair, "Exit");
			foreach (var pair in now) Contact (pair, before.Contains (pair) ? "Stay" : "Enter");
		}

		static void Contact ((Collider2D a, Collider2D b) pair, string phase) {
			bool trigger = pair.a.isTrigger || pair.b.isTrigger;
			Deliver (pair.a, pair.b, trigger, phase);
			Deliver (pair.b, pair.a, trigger, phase);
		}

		static void Deliver (Collider2D self, Collider2D other, bool trigger, string phase) {
			if (self.destroyed || self.gameObject.destroyed) return;
			object arg = trigger ? (object)other : new Collision2D (other);
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
			foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				if (!mb.destroyed && mb.awoken) CallMessage (mb, message, arg, false);
		}
	}
}
