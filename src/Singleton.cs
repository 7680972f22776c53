/*
 * Base class for a scene's single manager: Instance finds the object in the scene the first time
 * it is asked, and again once the object found before was destroyed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T _instance;

	public static T Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<T> ();
			return _instance;
		}
	}
}
