/*
 * Runs the catching mini game. After the intro delay, a 60-second countdown ticks once per second.
 * The bucket raises the score by 10 per target, and the bottom collider lowers it by 10. The game
 * ends when time runs out or when GameOver is called. Either way the outcome depends on whether
 * score has reached targetScore, and gameOverFlag is set. That flag stops the countdown and tells
 * the bottom collider to stop taking points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame1Manager : MonoBehaviour
{

	int timeLeft = 60;

	int minute;
	int second;

	public Text timeLeftTxt;

	int selectedCharacter;

	public GameObject gameOverPopUp;

	/// <summary>
	/// Read by BottomCollider. Once true, it stops the countdown loop and point losses.
	/// </summary>
	public bool gameOverFlag = false;


	public Text scoreValueTxt;

	int score;

	public int targetScore;

	public GameObject youWon;
	public GameObject bucket;

	// Use this for initialization
	void Start ()
	{
        FlurryAnalyticsCheck.StartFlurry("Halloween-"+ Application.loadedLevelName);

	    selectedCharacter = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
        
        Invoke("StartGame",MyConstants.NURSE_ANIM_TIME);
    }

    void StartGame()
    {
        StartCoroutine(CountDownE());   
    }

	// Update is called once per frame
	void Update () {
		
	}

    public void RestartLevel()
    {
        Application.LoadLevel("MiniGame-1");
    }

    public void GameOverOk()
    {
        Application.LoadLevel("SelectionScreen");
    }

    public void GameOver()
	{
	    // GameOver is also reached early when the bucket catches a non-target, so a player who has
	    // already reached the target wins at that moment.
	    if (score >= targetScore)
	    {
	        Complete();
	    }
        
        else
	    {
	        bucket.SetActive(false);
	        gameOverFlag = true;
            gameOverPopUp.SetActive(true);
            timeLeftTxt.enabled = false;
            FlurryAnalyticsCheck.EndSessionFlurry();
	    }
	}

	IEnumerator CountDownE()
	{
		// The display shows the value before it is decremented. 60 shows as "1:00" and the last
		// tick shows "0:01". The end check runs after the final one-second wait.
		while (timeLeft > 0 && !gameOverFlag)
		{
			minute = timeLeft / 60;
			second = timeLeft % 60;
			// {1:00} pads seconds to two digits, e.g. 75 seconds gives "1:15".
			timeLeftTxt.text = string.Format("{0:0}:{1:00}",minute,second);

			timeLeft-- ;
			yield return new WaitForSeconds(1f);
		    if(timeLeft == 0 && score >= targetScore)
		    {
		        Complete();
		    }
		    else if (timeLeft == 0)
		    {
		        GameOver();
		    }
		}
	     

	}

    void Complete()
    {
        bucket.SetActive(false);
        gameOverFlag = true;
        // Selected character values 1 to 4 each set one unlock flag. Any other value sets none.
        if(selectedCharacter == 4)
        {
            MyUtils.SetBool(MyConstants.JASON,true);
        }
        else if(selectedCharacter == 3)
        {
            MyUtils.SetBool(MyConstants.MASON,true);
        }
        else if(selectedCharacter == 2)
        {
            MyUtils.SetBool(MyConstants.MARRIE,true);   
        }
        else if(selectedCharacter == 1)
        {
            MyUtils.SetBool(MyConstants.EMMA,true); 
        }
        FlurryAnalyticsCheck.EndSessionFlurry();
        youWon.SetActive(true);
    }

    public void IncreaseScoreUpdate()
    {
        score += 10;

        scoreValueTxt.text = score.ToString() + " /" + targetScore;
        scoreValueTxt.color = Color.blue;
    }

    public void DecreaseScoreUpdate()
    {
        if(!gameOverFlag)
        {
            // Scores change only in steps of 10, so this floor keeps the score at or above 0. A
            // loss at 0 only turns the text red.
            if(score > 0)
            {
                score -= 10;    
            }
            scoreValueTxt.text = score.ToString() + " /" + targetScore;
            scoreValueTxt.color = Color.red;
        }
      
    }
}
