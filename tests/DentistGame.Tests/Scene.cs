/*
 * What a scene file would hold, made in code: an empty world with the main camera and the
 * objects every scene carries (SoundController, AdsController, Fade), and a way to add objects
 * with components. Tests run one at a time: the engine stand-in is one world.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class SceneTest {
	protected SceneTest () {
		Host.Reset ();
		Make ("Main Camera", null, typeof (Camera)).tag = "MainCamera";
		Make ("SoundController", null, typeof (SoundController));
		Make ("AdsController", null, typeof (AdsController));
		Make ("Fade", null, typeof (Image), typeof (Fade));
	}

	/// <summary>An active object with these components, under parent when given.</summary>
	protected static GameObject Make (string name, GameObject parent = null, params Type[] components) {
		var go = new GameObject (name, components);
		if (parent != null) go.transform.SetParent (parent.transform, false);
		return go;
	}

	protected static T Make<T> (string name, GameObject parent = null) where T : Component {
		return Make (name, parent, typeof (T)).GetComponent<T> ();
	}

	/// <summary>An inactive object, as a scene holds a hidden popup.</summary>
	protected static GameObject Hidden (string name, GameObject parent = null) {
		GameObject go = Make (name, parent);
		go.SetActive (false);
		return go;
	}

	/// <summary>The object made inactive, as a scene holds it.</summary>
	protected static GameObject Off (GameObject go) { go.SetActive (false); return go; }

	/// <summary>No scene has loaded after seconds; the named one has, margin later.</summary>
	protected static void LoadsAfter (float seconds, float margin, string scene) {
		Host.Run (seconds);
		Assert.Equal ("", Scene);
		Host.Run (margin);
		Assert.Equal (scene, Scene);
	}

	protected static bool Logged (string line) { return Host.Log.Contains (line); }
	protected static string Scene { get { return Application.loadedLevelName; } }
}
