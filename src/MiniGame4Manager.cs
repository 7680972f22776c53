/*
 * Runs the cup-shuffle game. A tap starts GameStartE, which tweens the ball under a random cup and
 * lowers the cups. SwitchGlass and GlassAnimationE then chain maxSwitch swaps of two distinct
 * random cups. After the last swap, canCheck lets Glass accept one tap, which calls RightChoice or
 * WrongChoice. Those colour a life icon, count the play and start ResetE, which re-enables taps if
 * lives remain. After lives.Length plays, more than two correct answers stores the selected
 * character's unlock flag; otherwise the game-over popup is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MiniGame4Manager : MonoBehaviour {

	/// <summary>
	/// The code assumes exactly three cups: ResetE addresses indices 0–2, and the ball's random
	/// position is drawn from 0–2.
	/// </summary>
	public GameObject[] glass;
	private Vector3 tempPos1,tempPos2;
	/// <summary>
	/// Duration of one swap. It is restored from initialAnimTime at the start of every swap.
	/// </summary>
	public float animTime = 0.3f;
	private int random1, random2;
	/// <summary>
	/// Pool of cup indices still available for the current swap. Drawn indices wait in deletedList
	/// until ResetArray puts them back, which keeps the two cups of a swap distinct.
	/// </summary>
	private List<int> numberList = new List<int> ();
	private List<int> deletedList = new List<int>();
	private int switchCount;
	/// <summary>
	/// Each swap waits 0.1 + animTime + 0.05 s, so the defaults give 15 × 0.45 = 6.75 s of
	/// shuffling per round.
	/// </summary>
	public int maxSwitch = 15;
	private float initialAnimTime;
	private int randomItem1,randomItem2;
	public GameObject glassParent;
	public TweenPosition _tweenPosGlassParent;
	public GameObject ball, ballParent;
	/// <summary>
	/// Overwritten in Start with each cup's starting local position, which GameStartE restores
	/// every round.
	/// </summary>
	public Vector3[] glassPos;
	public GameObject rightChoice, wrongChoice;
	/// <summary>
	/// Rounds answered so far. It is also the index of the next life icon to colour.
	/// </summary>
	private int playsCount;
	/// <summary>
	/// True only between the last swap and the first tap that Glass accepts.
	/// </summary>
	public bool canCheck;
	/// <summary>
	/// Starts true so taps are ignored until IsAnimateFalse runs after the opening delay. It stays
	/// true through a round until ResetE clears it.
	/// </summary>
	private bool isAnimate = true;
	public Image[] lives;
	private int correctAnswer;
	private int selectedCharacter;
	public GameObject gameOverPopUp, youWonPopUp;

	private bool isGameOver;
	// Use this for initialization
	void Start () {
		glassPos = new Vector3[glass.Length];
		initialAnimTime = animTime;

		selectedCharacter = MyUtils.GetInt (MyConstants.SELECTED_CHARACTER);
		FlurryAnalyticsCheck.StartFlurry ("Halloween-" + Application.loadedLevelName);
		for (int a=0; a<glass.Length; a++) {
			// Inserting at index a into a list of length a appends, so numberList becomes 0, 1, 2.
			numberList.Insert(a,a);
			glassPos[a] = glass[a].transform.localPosition;
		}
		// Invoked by name string, so renaming IsAnimateFalse leaves taps blocked for good.
		Invoke ("IsAnimateFalse",MyConstants.NURSE_ANIM_TIME);
	}

	void IsAnimateFalse () {
		isAnimate = false;
	}

	// Update is called once per frame
	void Update () {
		// These keys call single steps directly, skipping the isAnimate and isGameOver checks that
		// guard the tap path.
		if (Input.GetKeyDown (KeyCode.A)) {
			SwitchGlass();
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			ResetArray();
		}
		if (Input.GetKeyDown (KeyCode.Z)) {
			GameStart();
		}
		if (Input.GetKeyDown (KeyCode.X)) {
			Reset();
		}

		// For Touch
		
		
		if(Input.GetMouseButtonDown(0) && !isGameOver && !isAnimate)
		{
			// Set before the round starts, so further clicks in the same round are ignored.
			isAnimate = true;
			GameStart();
		}
	}

	public void GameStart () {
		// No round starts once every life icon is used. Zero scale hides the right and wrong
		// markers left from the previous round.
		if (playsCount < lives.Length) {
			rightChoice.transform.localScale = Vector3.zero;
			wrongChoice.transform.localScale = Vector3.zero;
			StartCoroutine (GameStartE());
		}
	}

	IEnumerator GameStartE () {
		switchCount = 0;
		for (int a=0; a<glass.Length; a++) {
			// Swaps leave the cups permuted, so each round puts every cup back at its stored start
			// position.
			glass[a].transform.localPosition = glassPos[a];
		}
		// ran picks both the ball's local x (-250, 0 or 250) and the cup the ball is parented to
		// below. glass[ran] must sit at that x for the ball to appear under it.
		int ran = Random.Range (0, 3);
		Debug.Log ("Random Ball position: " + ran);
		if (ran == 0) {
			iTween.MoveTo (ball.gameObject, iTween.Hash("position", new Vector3(-250,0,0), "time",0.4f,"islocal",true,"easetype",iTween.EaseType.linear));
		} else if (ran == 1) {
			iTween.MoveTo (ball.gameObject, iTween.Hash("position", new Vector3(0,0,0), "time",0.4f,"islocal",true,"easetype",iTween.EaseType.linear));
		} else if (ran == 2) {
			iTween.MoveTo (ball.gameObject, iTween.Hash("position", new Vector3(250,0,0), "time",0.4f,"islocal",true,"easetype",iTween.EaseType.linear));
		}

		yield return new WaitForSeconds (0.6f);
		// Disabled before iTween lowers the parent to y 0. ResetE enables it again after lifting
		// the parent back to y 200.
		_tweenPosGlassParent.enabled = false;
		iTween.MoveTo (glassParent.gameObject, iTween.Hash ("position", new Vector3 (glassParent.gameObject.transform.localPosition.x, 0, 0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);

		// Parenting makes the ball follow its cup through the swaps and gives that cup the extra
		// child Glass checks for. As first sibling, it is drawn before the cup's other children.
		ball.transform.parent = glass [ran].transform;
		ball.transform.SetAsFirstSibling ();
		yield return new WaitForSeconds (0.5f);
		SwitchGlass ();
	}

	public void UnParentBall () {
		// Returning the ball to ballParent leaves every cup with a single child again before the
		// next round.
		ball.transform.parent = ballParent.transform;
		Reset ();
	}

	public void Reset () {
		StartCoroutine (ResetE());
	}

	/// <summary>
	/// Waits 1 s after the answer, then lifts all cups to y 200 over 1 s. It then drops them to y 0
	/// in 0.2 s while the parent rises to y 200. Taps are re-enabled only if lives remain.
	/// </summary>
	IEnumerator ResetE () {
		yield return new WaitForSeconds (1);
		switchCount = 0;
		iTween.MoveTo (glass [0].gameObject, iTween.Hash ("position", new Vector3 (glass [0].gameObject.transform.localPosition.x, 200, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (glass [1].gameObject, iTween.Hash ("position", new Vector3 (glass [1].gameObject.transform.localPosition.x, 200, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (glass [2].gameObject, iTween.Hash ("position", new Vector3 (glass [2].gameObject.transform.localPosition.x, 200, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (1);
		iTween.MoveTo (glass [0].gameObject, iTween.Hash ("position", new Vector3 (glass [0].gameObject.transform.localPosition.x, 0, 0), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (glass [1].gameObject, iTween.Hash ("position", new Vector3 (glass [1].gameObject.transform.localPosition.x, 0, 0), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (glass [2].gameObject, iTween.Hash ("position", new Vector3 (glass [2].gameObject.transform.localPosition.x, 0, 0), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));

		iTween.MoveTo (glassParent.gameObject, iTween.Hash ("position", new Vector3 (glassParent.gameObject.transform.localPosition.x, 200, 0), "time", 0.2, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.4f);
		_tweenPosGlassParent.enabled = true;
		if (playsCount < lives.Length) {
			isAnimate = false;
		}
	}

	/// <summary>
	/// Moves the drawn indices back into the pool, so numberList again holds every cup index,
	/// possibly in a new order.
	/// </summary>
	private void ResetArray () {
		for(int a=0; a<deletedList.Count;a++)
		{
			numberList.Add(deletedList[a]);
		}
		deletedList.Clear ();
	}

	private void SwitchGlass () {
		// Example: numberList [0,1,2] and random1 = 1 give randomItem1 = 1 and leave [0,2].
		// random2 = 1 then gives randomItem2 = 2, so cups 1 and 2 swap.
		random1 = Random.Range(0,numberList.Count);
		randomItem1 = numberList[random1];
		Debug.Log("Random Get : " + random1 + " and the value at this index is: " + numberList[random1]);
		deletedList.Add(randomItem1);
		numberList.RemoveAt(random1);

		random2 = Random.Range(0,numberList.Count);
		randomItem2 = numberList[random2];
		Debug.Log("Random Get : " + random2 + " and the value at this index is: " + numberList[random2]);
		deletedList.Add(numberList[random2]);
		numberList.RemoveAt(random2);


		// The coroutine calls SwitchGlass again when it finishes, so each swap starts the next
		// until switchCount reaches maxSwitch.
		StartCoroutine(GlassAnimationE());
	}

	IEnumerator GlassAnimationE () {
		animTime = initialAnimTime;
		// Both positions are read before either cup moves. That is why the first MoveTo can read
		// the second cup's live position as its target.
		tempPos1 = glass [randomItem1].transform.localPosition;
		tempPos2 = glass [randomItem2].transform.localPosition;
		yield return new WaitForSeconds (0.1f);

		// The pool is refilled during the short wait, before the next SwitchGlass draws from it.
		ResetArray ();

		// The first cup moves at z 1 while shrinking to 0.6, and the second at z -1 while growing
		// to 1.4. Each returns to scale 1 in the second half, so the cups pass one behind the
		// other.
		iTween.MoveTo (glass [randomItem1].gameObject, iTween.Hash("position", new Vector3 (glass [randomItem2].gameObject.transform.localPosition.x, glass [randomItem2].gameObject.transform.localPosition.y,1), "time", animTime, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (glass [randomItem1].gameObject, iTween.Hash ("scale", new Vector3 (0.6f, 0.6f, 0.6f), "time", animTime/2, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (glass [randomItem1].gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", animTime/2,"delay",animTime/2, "islocal", true, "easetype", iTween.EaseType.linear));

		iTween.MoveTo (glass [randomItem2].gameObject, iTween.Hash("position", new Vector3 (tempPos1.x, tempPos1.y,-1), "time", animTime, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (glass [randomItem2].gameObject, iTween.Hash ("scale", new Vector3 (1.4f, 1.4f, 1.4f), "time", animTime / 2, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (glass [randomItem2].gameObject, iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", animTime/2,"delay",animTime/2, "islocal", true, "easetype", iTween.EaseType.linear));


		yield return new WaitForSeconds (animTime);

		yield return new WaitForSeconds (0.05f);
		switchCount++;
		// The next swap's coroutine reads positions before the z reset below runs. Only x and y of
		// those reads are used, and its targets set z again anyway.
		if (switchCount < maxSwitch) {
			SwitchGlass ();
		} else{
			// Only after the final swap can a Glass tap be accepted.
			canCheck = true;
		}
		// Clears the z offsets of 1 and -1 the swap tweens left behind.
		for (int a=0; a<glass.Length; a++) {
			glass[a].transform.localPosition = new Vector3 (glass [a].transform.localPosition.x, glass [a].transform.localPosition.y, 0);
		}
	}


	public void RightChoice () {
		UnParentBall ();
		iTween.ScaleTo (rightChoice.gameObject, iTween.Hash ("scale", new Vector3 (3, 3, 3), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (rightChoice.gameObject, iTween.Hash ("scale", new Vector3 (2, 2, 2), "time", 0.2f,"delay",0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		// Colours the icon for the current round before UpdatePlaysCount advances the index.
		lives [playsCount].color = Color.green;
		correctAnswer++;
		UpdatePlaysCount ();
	}

	public void WrongChoice () {
		UnParentBall ();
		iTween.ScaleTo (wrongChoice.gameObject, iTween.Hash ("scale", new Vector3 (3, 3, 3), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (wrongChoice.gameObject, iTween.Hash ("scale", new Vector3 (2, 2, 2), "time", 0.2f,"delay",0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		lives [playsCount].color = Color.red;
		UpdatePlaysCount ();
	}

	/// <summary>
	/// More than two correct answers are needed, whatever lives.Length is. With five icons, three
	/// right shows the win popup after 3.5 s, and two right shows game over after 3 s. Both are
	/// invoked by name string.
	/// </summary>
	private void UpdatePlaysCount () {
		playsCount ++;
		if (playsCount >= lives.Length) {
			isGameOver = true;
			if (correctAnswer > 2) {
				Invoke ("YouWon",3.5f);
			} else {
				Invoke ("GameOverFail",3f);
			}
		}
	}

	void GameOverFail () {
		Debug.Log ("GameOver");
		gameOverPopUp.SetActive (true);
		// This scene closes its analytics session when the result popup appears, not when the next
		// scene loads.
		FlurryAnalyticsCheck.EndSessionFlurry ();
	}

	void YouWon () {
		Debug.Log ("You Won");
		// Same 1–4 index to unlock flag mapping as the tap game. Any other index stores nothing.
		if (selectedCharacter == 4) {
			MyUtils.SetBool(MyConstants.JASON, true);
		} else if (selectedCharacter == 3) {
			MyUtils.SetBool(MyConstants.MASON, true);
		} else if (selectedCharacter == 2) {
			MyUtils.SetBool(MyConstants.MARRIE, true);
		} else if (selectedCharacter == 1) {
			MyUtils.SetBool(MyConstants.EMMA, true);
		}
		FlurryAnalyticsCheck.EndSessionFlurry ();
		youWonPopUp.SetActive (true);
	}

	public void RestartLevel () {
		Application.LoadLevel ("MiniGame-4");
	}

	public void GameOverOk () {
		Application.LoadLevel ("SelectionScreen");
	}

}
