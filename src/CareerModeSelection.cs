/*
 * Drives a mode-selection menu. On start it reads the highest unlocked career level and marks the
 * unlocked entries. A popup slides in and out over a fading background. Choosing a career level
 * stores it and asks MainMenu to change scene. The other Select methods set one mode flag true,
 * clear the rest, then load that mode's scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CareerModeSelection : MonoBehaviour {

	public Image BG;
	public GameObject[] careerModes;
	public GameObject popup;
	public Sprite highestCareerLevelHighlight;

	/// <summary>
	/// Highest unlocked career level, read in Start. SetCareerModes uses it as a count, so it must
	/// not exceed careerModes.Length.
	/// </summary>
	int currentCareerLevel;
	string sceneName;

	void Start()
	{
		currentCareerLevel = MyUtils.GetInt (MyConstants.CAREER_MODE_LEVEL);
		SetCareerModes ();

		// A zero-duration fade leaves the background fully transparent, so PopupIn's fade to 1
		// starts from invisible.
		BG.CrossFadeAlpha (0f, 0f, false);
	}

	public void PopupIn()
	{
		BG.gameObject.SetActive (true);
		BG.CrossFadeAlpha (1f, 0.3f, false);
		// The popup is parked 1000 units left, then slides to x=0 after a 0.25s delay while the
		// background fades in.
		popup.transform.localPosition = new Vector3 (-1000f, popup.transform.localPosition.y, 0f);
		iTween.MoveTo(popup, iTween.Hash("x", 0, "time", 0.3f, "islocal", true,"easetype",iTween.EaseType.easeOutBack, "delay", 0.25f));
		SoundController._instance.PlayPopupOpen ();
	}

	public void PopupOut()
	{
		StartCoroutine (PopupOut_E ());
	}

	IEnumerator PopupOut_E()
	{
		iTween.MoveTo(popup, iTween.Hash("x", 1000, "time", 0.3f, "islocal", true,"easetype",iTween.EaseType.easeInBack));
		SoundController._instance.PlayPopupClose();
		BG.CrossFadeAlpha (0f, 0.3f, false);
		// Waits out the 0.3s slide and fade before hiding the background, so the fade is seen to
		// finish.
		yield return new WaitForSeconds (0.3f);
		BG.gameObject.SetActive (false);
	}

	void SetCareerModes()
	{
		Debug.Log (currentCareerLevel);
		// For level 3, entries 0, 1 and 2 get their first child hidden, and entry 2 alone gets the
		// highlight sprite; level 0 changes nothing.
		for (int i = 0; i < currentCareerLevel; i++) 
		{
			careerModes [i].transform.GetChild (0).gameObject.SetActive (false);
			if (i==currentCareerLevel-1) 
			{
				careerModes [i].GetComponent<Image> ().sprite = highestCareerLevelHighlight;
			}
		}
	}

	public void SelectCareerModeLevel(int levelNo)
	{
		// Re-reads the stored level rather than the cached field; requests above it do nothing.
		if (levelNo <= MyUtils.GetInt (MyConstants.CAREER_MODE_LEVEL)) {

			SoundController._instance.PlayButtonTap_1 ();

			MyUtils.SetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL, levelNo);

			// Invoke finds PopupOut by name, so renaming it silently breaks the delayed close.
			Invoke ("PopupOut", 0.5f);

            MainMenu.instance.ChangeScene();

		}
	}

	public void SelectCareerModeLevelAnimation(Animation anim)
	{
		anim.PlayQueued ("ButtonTap");
	}

	IEnumerator LoadGameplay_E()
	{
		yield return new WaitForSeconds (1);
		Fade._instance.FadeInFadeOut();
		yield return new WaitForSeconds (1);
		SceneManager.LoadScene ("SelectionScreen");
	}

	public void SelectCareerMode(string scene)
	{
		// Each Select method sets one of these flags true and the other four false before loading
		// its scene.
		MyUtils.SetBool (MyConstants.CAREER_MODE, true);
		MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);

		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);
		SceneManager.LoadScene (scene);
	}

	public void SelectNormal()
	{
		MyUtils.SetBool (MyConstants.CAREER_MODE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, true);

		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);
		SceneManager.LoadScene ("GameplayMain");
	}

	public void SelectGolden()
	{
		MyUtils.SetBool (MyConstants.CAREER_MODE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);

		MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, true);
		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
		SceneManager.LoadScene ("GameplayMain_GoldenTooth");
	}

	public void SelectCrown()
	{
		MyUtils.SetBool (MyConstants.CAREER_MODE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);

		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, true);
		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);
		SceneManager.LoadScene ("GameplayMain_ToothCrown");
	}

	public void SelectReplace()
	{
		MyUtils.SetBool (MyConstants.CAREER_MODE, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);

		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
		MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, true);
		MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);

		SceneManager.LoadScene ("GameplayMain_ToothReplace");
	}
}
