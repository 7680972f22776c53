/*
 * Engine stand-in (not the engine): the static services the scripts call — Time, Input, Screen,
 * Application, Debug, PlayerPrefs (in memory), Resources (blank placeholders for the missing art),
 * scene loading, yield instructions and attributes — with Unity's names, all backed by Host.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get { return Host.deltaTime; } }
		public static float unscaledDeltaTime { get { return Host.unscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)Host.realtime; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
	}

	public enum KeyCode {
		None, Escape, Space, Return, LeftArrow, RightArrow, UpArrow, DownArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input {
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static bool GetKeyDown (KeyCode key) { return Host.keysDown.Contains (key); }
		public static bool GetKey (KeyCode key) { return Host.keysHeld.Contains (key) || Host.keysDown.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return Host.mouseDown [button]; }
		public static bool GetMouseButtonUp (int button) { return Host.mouseUp [button]; }
		public static bool GetMouseButton (int button) { return Host.mouseHeld [button]; }
		/// <summary>"Horizontal" and "Vertical" from the held arrow keys, unsmoothed.</summary>
		public static float GetAxis (string axisName) {
			// Only the arrow keys count; Unity's default Horizontal and Vertical axes also read
			// A/D and W/S.
			if (axisName == "Horizontal") return (GetKey (KeyCode.RightArrow) ? 1 : 0) - (GetKey (KeyCode.LeftArrow) ? 1 : 0);
			if (axisName == "Vertical") return (GetKey (KeyCode.UpArrow) ? 1 : 0) - (GetKey (KeyCode.DownArrow) ? 1 : 0);
			throw new ArgumentException ("Input Axis " + axisName + " is not setup.");
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720; Unity reports the current window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application {
		public static string loadedLevelName { get { return Host.sceneName; } }
		public static void LoadLevel (string name) { SceneManagement.SceneManager.LoadScene (name); }
		public static void LoadLevel (int index) { SceneManagement.SceneManager.LoadScene (index); }
		/// <summary>
		/// OpenURL and Quit only print the request here; Unity opens the URL and closes a built
		/// player.
		/// </summary>
		public static void OpenURL (string url) { Host.Print ("OpenURL: " + url); }
		public static void Quit () { Host.Print ("Application.Quit"); }
	}

	public static class Debug {
		public static void Log (object message) { Host.Print (message == null ? "Null" : message.ToString ()); }
		public static void LogError (object message) { Host.Print ("Error: " + message); }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { object v; return values.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Resources {
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object> ();
		/// <summary>A blank placeholder named by the path, the same one for each path and type.</summary>
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof (T)); }
		public static Object Load (string path, Type type) {
			Object asset;
			string key = type.FullName + ":" + path;
			if (!cache.TryGetValue (key, out asset)) {
				cache [key] = asset = (Object)Activator.CreateInstance (type, true);
				asset.name = path;
			}
			return asset;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int stepFrame;
		internal double resumeAt;
		internal Coroutine waitingOn;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction { }

	[AttributeUsage (AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage (AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		/// <summary>
		/// Takes one type; Unity's RequireComponent also has constructors for two and three types,
		/// stored in further fields.
		/// </summary>
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager {
		/// <summary>The load takes effect at the start of the next frame.</summary>
		public static void LoadScene (string sceneName) { Host.RequestScene (sceneName, -1); }
		public static void LoadScene (int sceneBuildIndex) { Host.RequestScene ("", sceneBuildIndex); }
		public static AsyncOperation LoadSceneAsync (string sceneName) { LoadScene (sceneName); return new AsyncOperation (); }
		public static Scene GetActiveScene () { return new Scene { name = Host.sceneName, buildIndex = Host.sceneIndex }; }
	}
}
