/*
 * Runs a character selection screen. Start hides the lock overlay of each character whose unlock
 * flag is stored. Forward and Backward slide a strip of characters one 800-unit page at a time,
 * and SelectCharacter accepts only unlocked characters. LoadGameplay shows an ad and a loading
 * screen before it switches scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewSelectionManager : MonoBehaviour {

	public GameObject playerParent;
	bool characterSelected;
	public GameObject[] reports;
	public GameObject reportParent;
	int swipeCount = 0, totalCountRight, totalCountLeft;
	bool canSwipe = true;
	float swipeTime = 1f;
	public GameObject[] unlockImages;
	public  Fade _fade;
	public GameObject loadingGO;
	public GameObject GameplaySelection,leftButton,rightButton;
	
	// Use this for initialization
	void Start () {
		
		// a runs from 1 to 4 and unlockImages is indexed from zero, so unlockImages needs four
		// entries; for example, a stored UnlockChar3 flag hides unlockImages[2].
		for (int a = 1; a < 5; a++) {
			if(MyUtils.GetBool("UnlockChar"+a))
			{
				unlockImages [a - 1].SetActive (false);
			}
		}
		totalCountLeft = 1;
		totalCountRight = 4;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Forward()
	{
		// canSwipe blocks a new swipe until MovingE restores it after swipeTime. The -2400 bound
		// allows local x values of 0, -800, -1600 and -2400, which is four pages.
		if (canSwipe) {
			if (playerParent.transform.localPosition.x > -2400) {

				canSwipe = false;
				iTween.MoveTo (playerParent.gameObject, iTween.Hash (
							"x", playerParent.transform.localPosition.x - 800,
							"time", swipeTime,
							"islocal", true
						));
				StartCoroutine (MovingE ());


			}
		}

	}
	public void Backward()
	{
		if (canSwipe) {
			if (playerParent.transform.localPosition.x < 0) {

				canSwipe = false;
				iTween.MoveTo (playerParent.gameObject, iTween.Hash (
							"x", playerParent.transform.localPosition.x + 800,
							"time", swipeTime,
							"islocal", true
						));
				StartCoroutine (MovingE ());
			}
		}
	}





	IEnumerator MovingE()
	{
		yield return new WaitForSeconds (swipeTime);
		canSwipe = true;
	}
	/// <summary>
	/// Each check pairs one index with its own unlock flag, so a locked character or an index
	/// outside 1 to 4 changes nothing. A valid pick is stored in the static
	/// MyConstants.CHARACTER_INT.
	/// </summary>
	public void SelectCharacter(int charIndex)
	{
		if (MyUtils.GetBool (MyConstants.UNLOCK_CHAR_1) && charIndex == 1) {
			characterSelected = true;
			MyConstants.CHARACTER_INT = charIndex;
			GameplaySelection.SetActive (true);
		}
		if (MyUtils.GetBool (MyConstants.UNLOCK_CHAR_2) && charIndex == 2) {
			characterSelected = true;
			MyConstants.CHARACTER_INT = charIndex;
			GameplaySelection.SetActive (true);
		}
		if (MyUtils.GetBool (MyConstants.UNLOCK_CHAR_3) && charIndex == 3) {
			characterSelected = true;
			MyConstants.CHARACTER_INT = charIndex;
			GameplaySelection.SetActive (true);
		}
		if (MyUtils.GetBool (MyConstants.UNLOCK_CHAR_4) && charIndex == 4) {
			characterSelected = true;
			MyConstants.CHARACTER_INT = charIndex;
			GameplaySelection.SetActive (true);
		}
	}

	public void LoadGameplay()
	{
		Exit.stopAtLoading = true;
		AdsController._instance.SHOW_ADMOB_INTERSTITIAL ();
		_fade.FadeIn();
		loadingGO.SetActive (true);
		StartCoroutine (LoadGameplayE());
	}

	IEnumerator LoadGameplayE()
	{
		// The 3 s wait lets the fade and the loading screen show before the asynchronous scene
		// load starts.
		yield return new WaitForSeconds(3f);
		SceneManager.LoadSceneAsync ("GameplayCommon");
	}



}
