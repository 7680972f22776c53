/*
 * Runs the main menu: it starts music and banner ads, animates characters, logo pieces and side
 * buttons into place, and routes the mode buttons. Advanced mode saves the mode flag and goes
 * straight to the SelectionScreen scene through a timed fade and loading sequence. Career mode
 * saves its flags and opens a popup instead. The other buttons play a tap sound and open external
 * pages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	public GameObject loadingGO;
	public GameObject[] Chars;
	public GameObject[] logo;
	public GameObject[] sideButtons;
	public GameObject careerModePopup;

	public static MainMenu instance;

	void Start () {
		// A new player starts with career level 1 and character 1 unlocked.
		if (!PlayerPrefs.HasKey (MyConstants.CAREER_MODE_LEVEL)) {
			MyUtils.SetInt (MyConstants.CAREER_MODE_LEVEL, 1);
			MyUtils.SetBool (MyConstants.UNLOCK_CHAR_1, true);
		}
		SoundController._instance.PlayBgMusic ();
		StartCoroutine (MainMenUAnimation ());
		// Set during Start, so other scripts see this instance only after this Start has run.
		instance = this;

		//admob
		AdsController._instance.MAIN_MENU();
		AdsController._instance.SHOW_BANNER();
	}

	/// <summary>
	/// Each tween ends at local zero, or at scale one for logo index 2, so these objects must begin
	/// displaced or scaled down in the scene. Example: with three characters, the logo phase starts
	/// 1 + 3 × 0.25 + 0.1 = 1.85 s after Start.
	/// </summary>
	IEnumerator MainMenUAnimation () {
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < Chars.Length; i++) {
			iTween.MoveTo (Chars [i], iTween.Hash ("position", Vector3.zero, "time", 0.25f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			SoundController._instance.PlayPopupWooshSound ();
			yield return new WaitForSeconds (0.25f);
		}
		yield return new WaitForSeconds (0.1f);
		for (int i = 0; i < logo.Length; i++) {
			if (i != 2) {
				iTween.MoveTo (logo [i], iTween.Hash ("position", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			} else {
				iTween.ScaleTo(logo[i], iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			}

			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < sideButtons.Length; i++) {
			SoundController._instance.PlayPopupWooshSound ();
			iTween.MoveTo (sideButtons [i], iTween.Hash ("position", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds (0.15f);
		}
	}

	public void SelectAdvancedMode (Animation anim) {
		SoundController._instance.PlayButtonTap_1 ();
		// PlayQueued waits for any clip already running on anim to finish before it plays
		// ButtonTap.
		anim.PlayQueued ("ButtonTap");
		MyUtils.SetBool (MyConstants.CAREER_MODE, false);
		ChangeScene ();
	}

	public void SelectCareerMode (Animation anim) {
		SoundController._instance.PlayButtonTap_1 ();
		anim.PlayQueued ("ButtonTap");
		MyUtils.SetBool (MyConstants.CAREER_MODE, true);
		// Clears the gameplay-type flags so a career run starts with none of them set.
		MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);

		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
		MyUtils.SetBool(MyConstants.GAMEPLAY_TOOTHREPLACE , false);
		MyUtils.SetBool(MyConstants.GAMEPLAY_GOLDENTOOTH , false);

		careerModePopup.SetActive (true);
	}

	public void ChangeScene () {
		StartCoroutine (ChangeScene_E ());
	}

	/// <summary>
	/// Timeline: fade at 0 s, loading screen at 1 s, ad call at 2 s, then fade-in and scene load at
	/// 4 s.
	/// </summary>
	IEnumerator ChangeScene_E () {
		Fade._instance.FadeInFadeOut();
		yield return new WaitForSeconds (1f);
		loadingGO.SetActive (true);
		yield return new WaitForSeconds (1f);

		//admob
		AdsController._instance.LOADING_1();


		yield return new WaitForSeconds (2f);
		Fade._instance.FadeIn();
		SceneManager.LoadScene ("SelectionScreen");
	}

	public void PlayButtonAnimation (Animation anim) {
		anim.PlayQueued ("ButtonTap");
	}

	public void MoreGames () {
		SoundController._instance.PlayButtonTap_1 ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void RateUs () {
		SoundController._instance.PlayButtonTap_1 ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.dentist.hospital.adventure");
	}

	public void PrivacyPolicy () {
		SoundController._instance.PlayButtonTap_1 ();
		Application.OpenURL ("http://studio.example/privacy.html");
	}
}
