/*
 * Engine stand-in (not the engine): Object, GameObject, Component, Behaviour, MonoBehaviour and
 * Transform with Unity's names. A destroyed object compares equal to null, as in Unity. Messages
 * (Awake, OnEnable, Start, Update...) are found by name, private ones included, and called by Host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals (object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone (original, position, rotation); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { if (obj) Host.ScheduleDestroy (obj, t); }
		public static void DestroyImmediate (Object obj) { if (obj) Host.DestroyNow (obj); }
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }
		public static Object[] FindObjectsOfType (Type type) {
			var found = new List<Object> ();
			foreach (GameObject go in Host.objects.ToArray ()) {
				if (!go || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType (go)) found.Add (go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType (c) && c) found.Add (c);
			}
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object {
		[NonSerialized] internal readonly List<Component> components = new List<Component> ();
		[NonSerialized] internal bool active = true, dontDestroyOnLoad;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components) {
			this.name = name;
			Host.objects.Add (this);
			// Every object gets a RectTransform here, where a new GameObject in Unity gets a plain
			// Transform. So GetComponent<RectTransform> finds one on any object.
			components_Add (new RectTransform ());
			foreach (Type t in components) AddComponent (t);
		}

		void components_Add (Component c) { c.go = this; components.Add (c); }

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag (string t) { return tag == t; }

		public void SetActive (bool value) {
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Host.ActivationChanged (this, !before);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type, true);
			components_Add (c);
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (r.m_Type0 != null && GetComponent (r.m_Type0) == null) AddComponent (r.m_Type0);
			if (activeInHierarchy) Host.Awaken (c);
			return c;
		}
		internal void AddClone (Component c) { components_Add (c); }

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T> () { return components.Where (c => c is T && !c.destroyed).Cast<T> ().ToArray (); }
		public T[] GetComponentsInChildren<T> () { return GetComponentsInChildren<T> (false); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			var list = new List<T> ();
			Collect (transform, list, includeInactive);
			return list.ToArray ();
		}
		static void Collect<T> (Transform t, List<T> list, bool includeInactive) {
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange (t.gameObject.GetComponents<T> ());
			foreach (Transform child in t.children.ToArray ()) Collect (child, list, includeInactive);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value) {
			bool received = false;
			if (activeInHierarchy) foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToArray ())
				if (mb && Host.CallMessage (mb, methodName, value, true)) received = true;
			if (!received)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// An unknown tag gives an empty array here; Unity throws a UnityException when the tag
			// is not defined in the tag manager.
			return Host.objects.Where (g => g && g.activeInHierarchy && g.tag == tag).ToArray ();
		}
		public static GameObject Find (string name) {
			// Matches the whole name only; Unity also accepts a path such as "Parent/Child" and
			// walks the hierarchy.
			return Host.objects.FirstOrDefault (g => g && g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string t) { return go.tag == t; }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) { return go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { go.SendMessage (methodName, value); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (go != null && go.activeInHierarchy && !destroyed) Host.EnabledChanged (this, value);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value) {
			MethodInfo m = Host.FindMethod (GetType (), methodName, value == null ? -1 : 1);
			if (m == null) { Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var routine = (IEnumerator)m.Invoke (this, m.GetParameters ().Length == 1 ? new [] { value } : null);
			return Host.StartCoroutine (this, routine, methodName);
		}
		public void StopCoroutine (IEnumerator routine) { Host.StopCoroutines (c => c.owner == this && c.routine == routine); }
		public void StopCoroutine (string methodName) { Host.StopCoroutines (c => c.owner == this && c.methodName == methodName); }
		public void StopCoroutine (Coroutine routine) { Host.StopCoroutines (c => c == routine); }
		public void StopAllCoroutines () { Host.StopCoroutines (c => c.owner == this); }

		public void Invoke (string methodName, float time) { Host.AddInvoke (this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Host.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke () { Host.invokes.RemoveAll (i => i.target == this); }
		public void CancelInvoke (string methodName) { Host.invokes.RemoveAll (i => i.target == this && i.method == methodName); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent (value, true); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays) {
			if (p is null || p.destroyed) p = null;
			Vector3 pos = position, scale = lossyScale;
			Vector3 euler = eulerAngles;
			bool wasActive = go.activeInHierarchy;
			if (_parent != null) _parent.children.Remove (this);
			_parent = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				eulerAngles = euler;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3 (ps.x == 0 ? localScale.x : scale.x / ps.x, ps.y == 0 ? localScale.y : scale.y / ps.y, ps.z == 0 ? localScale.z : scale.z / ps.z);
			}
			if (wasActive != go.activeInHierarchy) Host.ActivationChanged (go, !wasActive);
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale (_parent.lossyScale, localScale); } }
		public Vector3 position {
			// Only the parent's scale and position are applied. Unity's position also rotates the
			// local offset by the parent's rotation, so rotated parents give different world
			// positions here.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale (_parent.lossyScale, localPosition); }
			set {
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3 (s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Euler (value.euler - _parent.rotation.euler); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public void Rotate (Vector3 eulers) { localRotation = Quaternion.Euler (localRotation.euler + eulers); }

		/// <summary>
		/// A root object reports 0; Unity gives its index among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex () { return _parent == null ? 0 : _parent.children.IndexOf (this); }
		public void SetSiblingIndex (int index) {
			// Roots are left in place; Unity reorders them among the scene's root objects.
			if (_parent == null) return;
			_parent.children.Remove (this);
			_parent.children.Insert (Math.Max (0, Math.Min (index, _parent.children.Count)), this);
		}
		public void SetAsLastSibling () { SetSiblingIndex (int.MaxValue); }
		public void SetAsFirstSibling () { SetSiblingIndex (0); }
	}

	public class RectTransform : Transform {
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
	}
}
