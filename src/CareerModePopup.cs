/*
 * Shows the career-progress popup, ticks finished levels, and handles the continue and go-home
 * confirmations. Start reads both stored levels. Each confirmation slides in over a shared dimming
 * background. Confirming advances and saves the levels, closes the sub-popup and loads the next
 * scene after a fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CareerModePopup : MonoBehaviour {

	public GameObject[] modes;

	int careerLevel;
	int selectedlevel;
	public GameObject mainPopup;

	public GameObject continueCareerPopup;
	public GameObject goToHomePopup;
    
    string sceneName;
    public Image subPopupBG;

	void Start () {
		careerLevel = MyUtils.GetInt (MyConstants.CAREER_MODE_LEVEL);
		selectedlevel = MyUtils.GetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL);
        Debug.Log ("CAREER LEVEL " + careerLevel);
        Debug.Log ("SELECTED LEVEL " + selectedlevel);
        // A zero-duration fade makes the background invisible at once, so the later fade-ins start
        // from transparent.
        subPopupBG.CrossFadeAlpha(0, 0, false);
        PopupIn ();
	}

	void PopupIn(){
		SoundController._instance.PlayPopupOpen ();
		iTween.MoveTo (mainPopup, iTween.Hash ("position", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		StartCoroutine (SetModeTicks ());
	}
	IEnumerator SetModeTicks(){
		yield return new WaitForSeconds (0.5f);
		int x;
		// Sets the tick count: every career level when the selected level equals it or it is 8,
		// otherwise one fewer. Career 3 with selected 2 ticks modes[0] and modes[1]. The modes
		// array must hold at least that many entries.
		if (careerLevel == selectedlevel || careerLevel == 8) {
			x = careerLevel;
		} else {
			x = careerLevel - 1;
		}
		for (int i = 0; i < x; i++) {
			iTween.ScaleTo (modes [i], iTween.Hash ("scale", new Vector3 (1.2f, 1.2f, 1.2f), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (0.15f);
			iTween.ScaleTo (modes [i], iTween.Hash ("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			modes [i].transform.GetChild (1).gameObject.SetActive (true);
		}
	}



	public void PlayButtonTapAnim(Animation anim){
		SoundController._instance.PlayButtonTap_1();
		anim.PlayQueued ("ButtonTap");
	}
	public void ContinueCareer(){
        // Activated before fading because CloseSubPopup_E leaves the background inactive.
        subPopupBG.gameObject.SetActive(true);
        subPopupBG.CrossFadeAlpha(1, 0.2f, false);
		SoundController._instance.PlayPopupWooshSound ();
		iTween.MoveTo (continueCareerPopup, iTween.Hash ("y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "delay", 0.1f));
	}
	public void GoToHome(){
        subPopupBG.gameObject.SetActive(true);
        subPopupBG.CrossFadeAlpha(1, 0.2f, false);
		SoundController._instance.PlayPopupWooshSound ();
		iTween.MoveTo (goToHomePopup, iTween.Hash ("y", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "delay", 0.1f));
	}
	public void CloseSubPopup(){
		StartCoroutine (CloseSubPopup_E ());
	}

	IEnumerator CloseSubPopup_E(){
		SoundController._instance.PlayButtonTap_1 ();
		yield return new WaitForSeconds (0.2f);
		SoundController._instance.PlayPopupClose ();
        subPopupBG.CrossFadeAlpha(0, 0.2f, false);
        // Both confirmations are sent off-screen, whichever one is open.
        iTween.MoveTo (continueCareerPopup, iTween.Hash ("y", -1000, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo (goToHomePopup, iTween.Hash ("y", -1000, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		// Waits out the 0.2 s fade before deactivating the background.
		yield return new WaitForSeconds (0.3f);
        subPopupBG.gameObject.SetActive(false);
	}

	public void Yes_ContinueCareer(){
		CloseSubPopup ();
		// Level 8 is the cap, so replaying it changes nothing. Otherwise the career level rises
		// only when the selected level was the highest reached. For example, career 3 with
		// selected 3 becomes 4 and 4 and loads GameplayCareerMode_4, while selected 2 only moves
		// to 3.
		if (selectedlevel != 8) {
			if (selectedlevel == careerLevel) {
				careerLevel++;
				MyUtils.SetInt (MyConstants.CAREER_MODE_LEVEL, careerLevel);
			}
			selectedlevel++;
			MyUtils.SetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL, selectedlevel);
		}
        sceneName = "GameplayCareerMode_" + selectedlevel.ToString ();
		StartCoroutine (LoadGameplay ());
	}

	public void Yes_GoToHome(){
		CloseSubPopup ();
        sceneName = "SelectionScreen";

		// Uses the same progression as Yes_ContinueCareer, so going home still advances and saves
		// the levels.
		if (selectedlevel != 8) {
			if (selectedlevel == careerLevel) {
				careerLevel++;
				MyUtils.SetInt (MyConstants.CAREER_MODE_LEVEL, careerLevel);
			}
			selectedlevel++;
			MyUtils.SetInt (MyConstants.CAREER_MODE_SELECTED_LEVEL, selectedlevel);
		}
		StartCoroutine (LoadGameplay ());
	}

	IEnumerator LoadGameplay(){
		// The two one-second waits let the sub-popup finish closing and the fade run before the
		// scene is replaced.
		yield return new WaitForSeconds (1f);
		Fade._instance.FadeInFadeOut ();
		yield return new WaitForSeconds (1);
        SceneManager.LoadScene(sceneName);
	}
}
