/*
 * Confirm popup for leaving the current mode. Opening it fades a backdrop in and scales the popup
 * up; No reverses that, and Yes shrinks the popup and returns to MainMenu after a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SwitchGameMode : MonoBehaviour {

	public GameObject popup;
	public Image BG;

	void Start () {
		// A zero-duration cross-fade makes the backdrop fully transparent, so the first open fades
		// in from nothing.
		BG.CrossFadeAlpha (0, 0, false);
	}

	public void OpenPopUp () {
		SoundController._instance.PlayButtonTap_1 ();
		SoundController._instance.PlayPopupOpen ();
		BG.gameObject.SetActive (true);
		BG.CrossFadeAlpha (1, 0.3f, false); 
		iTween.ScaleTo (popup, iTween.Hash ("scale", Vector3.one, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}

	public void No () {
		StartCoroutine (No_E ());
	}

	public void PlayAnim (Animation anim) {
		SoundController._instance.PlayButtonTap_1 ();
		anim.Play ();
	}

	IEnumerator No_E () {
		yield return new WaitForSeconds (0.2f);
		SoundController._instance.PlayPopupClose ();
		iTween.ScaleTo (popup, iTween.Hash ("scale", Vector3.zero, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		BG.CrossFadeAlpha (0, 0.3f, false); 
		yield return new WaitForSeconds (0.3f);
		// Deactivated only after the 0.3 s fade, so the fade-out stays visible.
		BG.gameObject.SetActive (false);
	}

	public void Yes () {
		StartCoroutine (Yes_E ());
	}

	/// <summary>
	/// MainMenu loads 1.3 s after Yes: a 0.2 s delay, 0.1 s into the shrink, then 1 s of fade.
	/// </summary>
	IEnumerator Yes_E () {
		yield return new WaitForSeconds (0.2f);
		SoundController._instance.PlayPopupClose ();
		iTween.ScaleTo (popup, iTween.Hash ("scale", Vector3.zero, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.1f);
		Fade._instance.FadeInFadeOut();
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene ("MainMenu");
	}
}
