/*
 * Runs a timed tap game. After a fixed delay, one coroutine counts down from 60 seconds and
 * another keeps placing one or two random pop-up objects under random parent slots. Both stop
 * through the shared gameOver flag. When time runs out, the score is compared with targetScore,
 * which either shows the win popup and stores an unlock flag for the selected character, or shows
 * the game-over popup. IncreaseScore and DecreaseScore are public so other components can change
 * the score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniGame3Manager : MonoBehaviour {
	
	public Text scoreText;
	/// <summary>
	/// Score moves in steps of 10 and is never pushed below zero.
	/// </summary>
	private int score = 0;
	public GameObject[] objectParent,objectToAppear;
	public bool gameOver;
	public Text timeLeftTxt;
	private int minute,second;
	/// <summary>
	/// Remaining time in whole seconds; 60 is shown as "1:00".
	/// </summary>
	private int timeLeft = 60;
	/// <summary>
	/// Compared with &gt;= at timeout, so the default of 30 needs a net three increases.
	/// </summary>
	public int targetScore = 30;
	public GameObject gameOverPopUp;
	private int selectedCharacter;
	public GameObject youWonPopup;
	private int totalObjectAtOnce;
	private int position;
	private int newPosition;
	
	// Use this for initialization
	void Start () {

		FlurryAnalyticsCheck.StartFlurry ("Halloween-" + Application.loadedLevelName);
		// Read once here. YouWon maps this index to an unlock flag.
		selectedCharacter = MyUtils.GetInt (MyConstants.SELECTED_CHARACTER);
		// Invoke looks the method up by its name string, so renaming StartGame stops the game from
		// starting, with no compile error.
		Invoke ("StartGame",MyConstants.NURSE_ANIM_TIME);
	}

	void StartGame () {
		StartCoroutine (CountDownE ());
		StartCoroutine (InstantiateObjectsE());
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.A)) {
		}
		
		
	}
	
	IEnumerator CountDownE () {
		while (timeLeft > 0) {
			
			minute = timeLeft / 60;
			second = timeLeft % 60;
			
			// Example: timeLeft 75 gives minute 1 and second 15, shown as "1:15"; 9 gives "0:09".
			timeLeftTxt.text =  string.Format( "{0:0}:{1:00}",minute,second);
			
			// The label is set before the decrement and the wait, so the last value shown is
			// "0:01". The result is decided one second later, without showing "0:00".
			timeLeft--;
			yield return new WaitForSeconds (1);
			if (timeLeft == 0) {
				// The spawn loop only checks this flag between passes. A pass already waiting its
				// half second can still place its second object.
				gameOver = true;
				if(score >= targetScore)
				{
					YouWon();
				}else
				{
					GameOver();
				}
			}
		}
		
	}
	
	public void GameOver () {
		gameOverPopUp.SetActive (true);
	}
	
	void YouWon () {
		Debug.Log ("YOU WON");
		// Indices 1–4 map to the EMMA, MARRIE, MASON and JASON flags. Any other index stores no
		// flag but still shows the popup.
		if (selectedCharacter == 4) {
			MyUtils.SetBool(MyConstants.JASON, true);
		} else if (selectedCharacter == 3) {
			MyUtils.SetBool(MyConstants.MASON, true);
		} else if (selectedCharacter == 2) {
			MyUtils.SetBool(MyConstants.MARRIE, true);
		} else if (selectedCharacter == 1) {
			MyUtils.SetBool(MyConstants.EMMA, true);
		}
		youWonPopup.SetActive (true);
	}

	public void RestartLevel () {
		// The analytics session is closed before reloading, because the reloaded scene's Start
		// opens a new one.
		FlurryAnalyticsCheck.EndSessionFlurry ();
		Application.LoadLevel("MiniGame-3");
	}

	public void GameOverOk () {
		FlurryAnalyticsCheck.EndSessionFlurry ();
		Application.LoadLevel("SelectionScreen");
	}
	
	public void IncreaseScore () {
		// There is no upper clamp. The "/180" in the label is fixed text, not derived from any
		// field.
		score += 10;
		scoreText.text = score.ToString() + " /180";
		scoreText.color = Color.blue;
	}
	
	public void DecreaseScore () {
		// At zero a miss leaves the score at 0, but the label still turns red.
		if (score > 0) {
			score -= 10;
		}
		scoreText.text = score.ToString() + " /180";
		scoreText.color = Color.red;
	}
	
	
	IEnumerator InstantiateObjectsE () {
		yield return new WaitForSeconds(1);
		while(!gameOver)
		{
			// The integer Random.Range excludes its upper bound, so this yields only 1 or 2.
			totalObjectAtOnce = Random.Range(1,3);
			if(totalObjectAtOnce == 1)
			{
				// The clone is created at the origin and then reparented to a randomly chosen
				// slot.
				GameObject go = Instantiate(objectToAppear[Random.Range(0,objectToAppear.Length)],Vector3.zero,Quaternion.identity);
				position = Random.Range(0, objectParent.Length);
				
				Debug.Log("Position: " + position);
				go.transform.parent = objectParent[position].transform;
				go.GetComponent<M3_HiddenObjects>().AppearObject();
				yield return new WaitForSeconds(2);
			}else if(totalObjectAtOnce == 2)
			{
				GameObject go = Instantiate(objectToAppear[Random.Range(0,objectToAppear.Length)],Vector3.zero,Quaternion.identity);
				position = Random.Range(0, objectParent.Length);
				newPosition = position;
				Debug.Log("Position: " + position);
				go.transform.parent = objectParent[position].transform;
				go.GetComponent<M3_HiddenObjects>().AppearObject();
				yield return new WaitForSeconds(0.5f);
				
				// Re-rolls until the second slot differs from the first. objectParent needs at
				// least two entries, or this loop never ends.
				while(newPosition == position)
				{
					newPosition = Random.Range(0, objectParent.Length);
				}
				Debug.Log("Position: " + newPosition);
				GameObject go2 = Instantiate(objectToAppear[Random.Range(0,objectToAppear.Length)],Vector3.zero,Quaternion.identity);
				
				go2.transform.parent = objectParent[newPosition].transform;
				go2.GetComponent<M3_HiddenObjects>().AppearObject();
				yield return new WaitForSeconds(2);
				
			}

		}
	}
	
}
