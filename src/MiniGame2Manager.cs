/*
 * Runs the maze mini game. After the intro delay, a 120-second countdown runs and shows the
 * game-over popup when it reaches zero. The Tablet calls Complete when it gets past the finish
 * height. Complete sets the unlock flag for the selected character and then stops the countdown
 * through the stored coroutine handle, so the game-over popup cannot appear after a win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MiniGame2Manager : MonoBehaviour {

	int timeLeft = 120;

	int minute;
	int second;

	public Text timeLeftTxt;
	int selectedLevel;
	int selectedCharacter;
	
	public GameObject youWon, gameOver;

	/// <summary>
	/// Handle kept so YouWon can stop this exact countdown. It is null until StartGame runs after
	/// the intro delay.
	/// </summary>
	Coroutine countDownCoroutine;

	// Use this for initialization
	void Start ()
	{
	    FlurryAnalyticsCheck.StartFlurry("Halloween-"+ Application.loadedLevelName);
        selectedLevel = MyUtils.GetInt(MyConstants.SELECTED_LEVEL);
	    selectedCharacter = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
	    Invoke("StartGame",MyConstants.NURSE_ANIM_TIME);
	}
    void StartGame()
    {
        countDownCoroutine = StartCoroutine(CountDownE());    
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void RestartLevel()
    {
        Application.LoadLevel("MiniGame-2");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    public void GameOverOk()
    {
        FlurryAnalyticsCheck.EndSessionFlurry();
        Application.LoadLevel("SelectionScreen");
    }
    
    IEnumerator CountDownE()
	{
		while (timeLeft > 0)
		{
			minute = timeLeft / 60;
			second = timeLeft % 60;
			// For example, 120 gives "2:00" and 65 gives "1:05".
			timeLeftTxt.text = string.Format("{0:0}:{1:00}",minute,second);

			timeLeft-- ;
			yield return new WaitForSeconds(1f);
		    // Nothing else ends the loop early. Only YouWon stopping the coroutine prevents this
		    // call.
		    if (timeLeft == 0)
		    {
                GameOver();
		    }
		}
	}

    void GameOver()
    {
        gameOver.SetActive(true);
    }
    
    void YouWon()
    {
        // Complete can in principle run before StartGame has been invoked, when no countdown
        // exists yet. In that case there is nothing to stop.
        if (countDownCoroutine != null)
        {
            StopCoroutine(countDownCoroutine);
        }
        youWon.SetActive(true);
    }

    public void Complete()
    {
        Debug.Log("COMPLETE");
        if (selectedCharacter == 4)
        {
            MyUtils.SetBool(MyConstants.JASON, true);
        }
        else if (selectedCharacter == 3)
        {
            MyUtils.SetBool(MyConstants.MASON, true);
        }
        else if (selectedCharacter == 2)
        {
            MyUtils.SetBool(MyConstants.MARRIE, true);
        }
        else if (selectedCharacter == 1)
        {
            MyUtils.SetBool(MyConstants.EMMA, true);
        }
        YouWon();
        FlurryAnalyticsCheck.EndSessionFlurry();
    }
}
