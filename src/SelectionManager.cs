/*
 * Drives character selection. Start hides the mini game entry object of every character already
 * unlocked and reveals the characters one by one. Each character button stores an index in
 * SELECTED_CHARACTER (Emma 1, Marrie 2, Mason 3, Jason 4), plays a sound and requests an
 * interstitial. Mason, or any unlocked character, then runs PlayerSelectE, which bounces the
 * character, fades out and loads GameplayCommon. A locked character opens its mini game popup
 * instead.
 */
using UnityEngine;
using System.Collections;

public class SelectionManager : MonoBehaviour {
	private AdsController _adsController;
	private SoundController _soundController;
	public GameObject[] characters; 
	public GameObject MarrieGO, EmmaGO, MasonGO, JasonGO;
	private GameObject player;
	private Fade _fade;
	public GameObject emmaMinigameGO, jasonMinigameGO, marrieMinigameGO;
	public GameObject emmaMiniPopUp, jasonMiniPopUp, marrieMiniPopUp;
	/// <summary>
	/// Set only inside PlayerSelectE. Picking a locked character leaves it false, so another pick
	/// can overwrite SELECTED_CHARACTER.
	/// </summary>
	private bool isSelected;
	// Use this for initialization
	void Start () {
		FlurryAnalyticsCheck.StartFlurry ("SelectionScreen");
		// Reads the unlock flags the mini game managers store when a game is won.
		MiniGameDisable ();
		_adsController = FindObjectOfType<AdsController> ();
		_soundController = FindObjectOfType<SoundController> ();
		StartCoroutine (CharacterAnimationE ());
		_fade = FindObjectOfType<Fade> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void MiniGameDisable () {
		if (MyUtils.GetBool (MyConstants.EMMA)) {
			emmaMinigameGO.SetActive (false);
		}
		if (MyUtils.GetBool (MyConstants.JASON)) {
			jasonMinigameGO.SetActive (false);
		}
		if (MyUtils.GetBool (MyConstants.MARRIE)) {
			marrieMinigameGO.SetActive (false);
		}
	}

	IEnumerator CharacterAnimationE () {
		yield return new WaitForSeconds (1);
		for (int i=0; i<characters.Length; i++) {
			characters[i].SetActive(true);
			// Characters appear one at a time, 0.3 s apart.
			yield return new WaitForSeconds(0.3f);
		}
	}

	public void MasonMethod () {
		if (!isSelected) {
			Debug.Log ("I am Mason");
			player = MasonGO;
			// Mason has no unlock flag, so this path always proceeds to the gameplay scene.
			MyUtils.SetInt (MyConstants.SELECTED_CHARACTER, 3);
			StartCoroutine (PlayerSelectE ());
			_soundController.PlayCharacterSelectionSound ();
			_adsController.SHOW_ADMOB_INTERSTITIAL ();
		}
	}

	public void EmmaMethod () {
		if (!isSelected) {
			Debug.Log ("I am Emma");
			player = EmmaGO;
			MyUtils.SetInt (MyConstants.SELECTED_CHARACTER, 1);
			_soundController.PlayCharacterSelectionSound ();
			// True once the mini game has been won for index 1.
			if (MyUtils.GetBool (MyConstants.EMMA)) {
				StartCoroutine (PlayerSelectE ());
			} else {
				emmaMiniPopUp.SetActive (true);
			}
			_adsController.SHOW_ADMOB_INTERSTITIAL ();
		}
	}

	public void MarrieMethod () {
		if (!isSelected) {
			Debug.Log ("I am Marrie");
			player = MarrieGO;
			MyUtils.SetInt (MyConstants.SELECTED_CHARACTER, 2);
			_soundController.PlayCharacterSelectionSound ();
			if (MyUtils.GetBool (MyConstants.MARRIE)) {
				StartCoroutine (PlayerSelectE ());
			} else {
				marrieMiniPopUp.SetActive (true);
			}
			_adsController.SHOW_ADMOB_INTERSTITIAL ();
		}
	}

	public void JasonMethod () {
		if (!isSelected) {
			Debug.Log ("I am Jason");
			player = JasonGO;
			MyUtils.SetInt (MyConstants.SELECTED_CHARACTER, 4);
			_soundController.PlayCharacterSelectionSound ();
			if (MyUtils.GetBool (MyConstants.JASON)) {
				StartCoroutine (PlayerSelectE ());
			} else {
				jasonMiniPopUp.SetActive (true);
			}
			_adsController.SHOW_ADMOB_INTERSTITIAL ();
		}
	}

	IEnumerator PlayerSelectE () {
		// Set first so every selection method ignores further taps from here on.
		isSelected = true;
		// The scale goes 1.2, then 0.9, then 1 over 0.6 s, before the fade and a 1 s wait.
		iTween.ScaleTo (player.gameObject, iTween.Hash ("scale", new Vector3 (1.2f, 1.2f, 1.2f), "time", 0.3f, "islocal", true));
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleTo (player.gameObject, iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0.9f), "time", 0.2f, "islocal", true));
		yield return new WaitForSeconds (0.2f);
		iTween.ScaleTo (player.gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.1f, "islocal", true));
		yield return new WaitForSeconds (0.1f);
		_fade.FadeIn ();
		yield return new WaitForSeconds (1);
		Application.LoadLevel("GameplayCommon");
		FlurryAnalyticsCheck.EndSessionFlurry ();
	}
}
