/*
 * Animates a popup. Each time the object is enabled, it plays a woosh and pops popUp in.
 * CloseButton shrinks the popup away and deactivates parent, and PlayButton starts the fade and
 * then loads a named scene.
 */
using UnityEngine;
using System.Collections;

public class PopupParent : MonoBehaviour {


	public GameObject popUp,parent;
	private SoundController _soundController;
	private string sceneToLoad;
	private Fade _fade;


	void OnEnable()
	{
		// The sound controller is looked up here and not in Start, because OnEnable runs before
		// Start on the first activation.
		_soundController = FindObjectOfType<SoundController> ();
		_soundController.PlayPopupWooshSound ();
		StartCoroutine (EnableAnimationE());


	}

	// Use this for initialization
	void Start () {

		_fade = FindObjectOfType<Fade> ();
	}

	// Update is called once per frame
	void Update () {

	}


	IEnumerator EnableAnimationE()
	{
		// The pop-in overshoots toward 1.3 and is cut back to 1 at 0.45 s. A close leaves the
		// popup at scale 0, so the next enable grows it from 0.
		iTween.ScaleTo (popUp.gameObject, iTween.Hash (
					"scale", new Vector3 (1.3f, 1.3f, 1.3f),
					"time", 0.5f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		yield return new WaitForSeconds (0.45f);
		iTween.ScaleTo (popUp.gameObject, iTween.Hash (
					"scale", new Vector3 (1, 1, 1),
					"time", 0.2f,
					"islocal", true
				));
		yield return new WaitForSeconds (0.2f);
	}

	public void CloseButton()
	{
		StartCoroutine (CloseButtonE());
		_soundController.PlayButtonTapSound ();
	}

	IEnumerator CloseButtonE()
	{
		iTween.ScaleTo (popUp.gameObject, iTween.Hash (
					"scale", new Vector3 (1.2f, 1.2f, 1.2f),
					"time", 0.2f,
					"islocal", true
				));
		yield return new WaitForSeconds (0.15f);
		iTween.ScaleTo (popUp.gameObject, iTween.Hash (
					"scale", new Vector3 (0, 0, 0),
					"time", 0.5f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		yield return new WaitForSeconds (0.5f);
		parent.SetActive (false);

	}
	public void PlayButton(string scene)
	{
		sceneToLoad = scene;
		StartCoroutine (PlayButtoneE ());
		_soundController.PlayButtonTapSound ();
	}

	IEnumerator PlayButtoneE()
	{
		_fade.FadeIn ();
		yield return new WaitForSeconds (1.5f);
		Application.LoadLevel (sceneToLoad);
	}


}
