/*
 * Engine stand-in (not the engine): what Instantiate does. It copies the whole object tree with
 * its components and their serialized field values (public fields of the scripts, every field
 * of the engine's own components); references to objects inside the copied
 * tree point at the copies. The copy wakes (Awake, OnEnable) once it is whole.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	static class Cloner {
		internal static Object Clone (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree (source, map);
			foreach (var pair in map)
				if (pair.Key is Component) CopyFields (pair.Key, pair.Value, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			root.active = source.active;
			if (root.activeInHierarchy) Host.ActivationChanged (root, true);
			return map [original];
		}

		static GameObject CopyTree (GameObject source, Dictionary<Object, Object> map) {
			var copy = new GameObject (source.name);
			copy.active = false;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map [source] = copy;
			map [source.transform] = copy.transform;
			for (int i = 1; i < source.components.Count; i++) {
				var c = (Component)Activator.CreateInstance (source.components [i].GetType (), true);
				copy.AddClone (c);
				map [source.components [i]] = c;
			}
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CopyTree (child.gameObject, map);
				childCopy.active = child.gameObject.active;
				childCopy.transform._parent = copy.transform;
				copy.transform.children.Add (childCopy.transform);
			}
			return copy;
		}

		static void CopyFields (Object source, Object copy, Dictionary<Object, Object> map) {
			for (Type t = source.GetType (); t != null && t != typeof (Object); t = t.BaseType) {
				bool engine = t.Namespace != null && t.Namespace.StartsWith ("UnityEngine");
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined (typeof (NonSerializedAttribute)) || f.IsInitOnly) continue;
					// Private script fields are skipped even when marked SerializeField, unlike
					// Unity, which copies those as well. A field that holds an instance of a plain
					// serializable class keeps the same instance in the copy, whereas Unity gives
					// the copy its own instance.
					if (!engine && !f.IsPublic) continue;
					f.SetValue (copy, Remap (f.GetValue (source), map));
				}
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			Object mapped;
			if (value is Object && map.TryGetValue ((Object)value, out mapped)) return mapped;
			var array = value as Array;
			if (array != null) {
				var copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) copy.SetValue (Remap (copy.GetValue (i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType ().IsGenericType) {
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (Remap (item, map));
				return copy;
			}
			return value;
		}
	}
}
