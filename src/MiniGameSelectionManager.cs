/*
 * Each mini game button passes a scene name to MiniGameSelected, which closes this screen's
 * analytics session before loading that scene.
 */
using UnityEngine;

public class MiniGameSelectionManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
		FlurryAnalyticsCheck.StartFlurry ("Halloween-" + Application.loadedLevelName);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void MiniGameSelected (string scene) {
		FlurryAnalyticsCheck.EndSessionFlurry ();
		Application.LoadLevel(scene);
		Debug.Log("somethig");
	}
}
