/*
 * Runs the shared flow of one treatment scene. On start it shows the chosen patient and may open
 * the career popup. It also keeps processedTool, the step counter that the tool scripts read to
 * decide whether they may be dragged. Each tool calls NextTool when its treatment ends, which
 * moves the pulse highlight to the next bottom-bar button; once the counter passes 4 the end
 * sequence runs. That sequence plays a fade and a praise sound. Outside career mode it then loads
 * a random scene and sets flags naming it; in career mode it marks the character as played and
 * reloads the selected level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameplayCommonManager : MonoBehaviour {

	SoundController _soundController;

	/// <summary>
	/// Character number copied from MyConstants.CHARACTER_INT in Start; it picks which character
	/// object is shown and forms the CHAR_PLAYED_ key.
	/// </summary>
	int character;

	public GameObject character1,character2,character3,character4;
	
	public GameObject[] bottomBarTools;

	/// <summary>
	/// Current treatment step, starting at 1; each tool script acts only when this equals its own
	/// step, so a tool is usable only in its turn.
	/// </summary>
	public int processedTool;

	Fade _fade;

	public GameObject loadingGO,careerDetailPopup;

	// Use this for initialization
	void Start () {
		FlurryAnalyticsCheck.StartFlurry ("GameplayCommon");
		processedTool = 1;
		character = MyConstants.CHARACTER_INT;
		SelectedPlayer ();

		_fade = FindObjectOfType<Fade> ();
		_soundController = FindObjectOfType<SoundController> ();
		Input.multiTouchEnabled = false;
	}

	// Update is called once per frame
	void Update () {
		// Pressing A starts the end sequence at once, skipping any remaining tools.
		if(Input.GetKeyDown(KeyCode.A)){
			GamePlayEnd ();
		}
	}


	void DisableAll(){
		character1.SetActive (false);
		character2.SetActive (false);
		character3.SetActive (false);
		character4.SetActive (false);
	}

	/// <summary>
	/// A value outside 1 to 4 leaves every character as the scene set it; the popup check runs
	/// either way.
	/// </summary>
	void SelectedPlayer(){
		if (character == 1) {
			DisableAll ();
			character1.SetActive (true);
		} else if (character == 2) {
			DisableAll ();
			character2.SetActive (true);
		} else if (character == 3) {
			DisableAll ();
			character3.SetActive (true);
		}else if (character == 4) {
			DisableAll ();
			character4.SetActive (true);
		}
		OpenCareerDetailPopup ();
	}

	public void OpenCareerDetailPopup(){
		// Opens only in career mode and only while this character's CHAR_PLAYED_ flag is unset, so
		// the details appear until the character's first finished session.
		if (MyUtils.GetBool(MyConstants.CAREER_MODE) && !MyUtils.GetBool("CHAR_PLAYED_"+character)) {
			careerDetailPopup.SetActive (true);
		}
	}

	public void NextTool(){
		// Example: called when step 3 ends, this stops the pulse on button 3, brings button 4 to
		// the front and starts its pulse.
		bottomBarTools [processedTool].GetComponent<TweenScale> ().enabled = false;
		processedTool += 1;
		if (processedTool > 4) {
			GamePlayEnd ();
			return;
		}
		bottomBarTools [processedTool].transform.SetAsLastSibling ();
		bottomBarTools [processedTool].GetComponent<TweenScale> ().enabled = true;
	}

	void GamePlayEnd(){
		StartCoroutine (GamePlayEndE ());
	}

	IEnumerator GamePlayEndE(){
		Exit.stopAtLoading = true;
		yield return new WaitForSeconds (1);
		_fade.FadeInFadeOut ();
		_soundController.PlayGoodJobSound ();
		yield return new WaitForSeconds (1);
		Debug.Log ("Game play end , message from enumerator");
		FlurryAnalyticsCheck.EndSessionFlurry ();
		if (!MyUtils.GetBool (MyConstants.CAREER_MODE)) {
			// With integer bounds the upper value 4 is excluded, so each of the four scenes has an
			// even chance.
			int randomInt = Random.Range (0, 4);
			if (randomInt == 0) {
				// LoadScene takes effect on the next frame, so the flags set just below are
				// written before the new scene starts.
				SceneManager.LoadScene ("GameplayMain");
				MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, true);
				MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
			} else if (randomInt == 1) {
				SceneManager.LoadScene ("GameplayMain_GoldenTooth");
				MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, true);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
			} else if (randomInt == 2) {
				SceneManager.LoadScene ("GameplayMain_ToothCrown");
				MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, true);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, false);
			} else if (randomInt == 3) {
				SceneManager.LoadScene ("GameplayMain_ToothReplace");
				MyUtils.SetBool (MyConstants.GAMEPLAY_NORMAL, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_GOLDENTOOTH, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHCROWN, false);
				MyUtils.SetBool (MyConstants.GAMEPLAY_TOOTHREPLACE, true);
			}
		} else {
			// Same key that OpenCareerDetailPopup reads, so the popup stays closed for this
			// character from now on.
			MyUtils.SetBool ("CHAR_PLAYED_" + MyConstants.CHARACTER_INT, true);
			int currentLevel = MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL);
			SceneManager.LoadScene ("GameplayCareerMode_" + currentLevel);
		}
	}
}
