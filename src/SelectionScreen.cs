/*
 * Shows the patient choices, marks the current mode, and loads the gameplay scene for the first
 * character tapped. The chosen index goes into MyConstants.CHARACTER_INT for later scenes. The
 * scene name depends on the saved mode, whether that character has been played, and the career
 * level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionScreen : MonoBehaviour {

	public GameObject[] characters;

	private int careerLevel;
	private string sceneName;

	public Image mode;
	public Sprite careerMode;
	public Sprite advancedMode;

	public GameObject loadingGO;
	public GameObject SwitchModePopup;

	private bool hasSelectedChar;

	void Start () {
		StartCoroutine (SelectionAnimation ());
		careerLevel = MyUtils.GetInt (MyConstants.CAREER_MODE_LEVEL);
		SetModeTag ();
		// Single-touch input keeps a second finger from tapping another character at the same
		// time.
		Input.multiTouchEnabled = false;
	}

	public void SetModeTag () {
		if (MyUtils.GetBool (MyConstants.CAREER_MODE)) {
			mode.sprite = careerMode;
		} else {
			mode.sprite = advancedMode;
		}
	}

	/// <summary>
	/// Pops the characters in the order 2, 0, 3, 1, 0.1 s apart, so the array needs at least four
	/// entries.
	/// </summary>
	IEnumerator SelectionAnimation () {
		yield return new WaitForSeconds(1f);
		SoundController._instance.PlayPop();
		iTween.ScaleTo (characters [2], iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.1f);
		SoundController._instance.PlayPop();
		iTween.ScaleTo (characters [0], iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.1f);
		SoundController._instance.PlayPop();
		iTween.ScaleTo (characters [3], iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.1f);
		SoundController._instance.PlayPop();
		iTween.ScaleTo (characters [1], iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}

	public void ClickCharacter (int charNo) {
		// Never reset, so only the first tap in this scene selects a character.
		if (!hasSelectedChar) {
			hasSelectedChar = true;
			SoundController._instance.PlayButtonTap_1 ();
			MyConstants.CHARACTER_INT = charNo;
			if (MyUtils.GetBool (MyConstants.CAREER_MODE)) {
				// Uses a key per character, for example CHAR_PLAYED_2; an unset flag sends that
				// character to GameplayCommon.
				if (!MyUtils.GetBool ("CHAR_PLAYED_" + charNo)) {
					sceneName = "GameplayCommon";
				} else {
					// Example: a played character with careerLevel 4 and selected level 3 gets
					// GameplayCareerMode_3; from level 9 on, the scene is always
					// GameplayCareerMode_8.
					if (careerLevel < 9) {
						sceneName = "GameplayCareerMode_" + MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL).ToString ();
					} else {
						sceneName = "GameplayCareerMode_8";
					}
				}
			} else {
				sceneName = "GameplayCommon";
			}
			LoadGameplay ();
		}
	}

	public void CharacterClickAnimation(GameObject character){
		// Disables the button so it cannot be tapped again, then scales the character to 1.1 and
		// back. Each leg takes 0.1 s, and the second is delayed to start as the first ends.
		character.GetComponent<Button> ().enabled = false;
		iTween.ScaleTo (character, iTween.Hash ("scale", new Vector3 (1.1f, 1.1f, 1.1f), "time", 0.1f, "islocal", true, "easeType", iTween.EaseType.linear));
		iTween.ScaleTo (character, iTween.Hash ("scale", Vector3.one, "time", 0.1f, "islocal", true, "easeType", iTween.EaseType.linear, "delay", 0.1f));
	}

	public void LoadGameplay () {
		StartCoroutine (LoadGameplayE ());
	}

	/// <summary>
	/// Takes 4.5 s in total: delay, fade, loading screen, ad call, fade-in, then loads the
	/// sceneName that ClickCharacter chose.
	/// </summary>
	IEnumerator LoadGameplayE () {
		yield return new WaitForSeconds (0.5f);
		Exit.stopAtLoading = true;
		Fade._instance.FadeInFadeOut();
		yield return new WaitForSeconds (1f);
		loadingGO.SetActive (true);
		yield return new WaitForSeconds (2f);

		//admob
		AdsController._instance.LOADING_2();
		yield return new WaitForSeconds (1f);

		Fade._instance.FadeIn();
		SceneManager.LoadScene (sceneName);
	}

	/// <summary>
	/// Loads at once, without the fade, loading screen or ad.
	/// </summary>
	public void Change (string sceneName) {
		SceneManager.LoadScene (sceneName);
	}
}
