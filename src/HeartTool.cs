/*
 * Drives the heart-monitor tool, the third treatment step, which the player drags from its tray
 * onto a collider tagged HeartToolCollider. While dragging, the tray image is hidden and the
 * movingTool copy follows the pointer; a release anywhere else sends the tool back to its tray.
 * Hitting the target locks the tool and shows heartMachine. The heartbeat then plays for five
 * seconds and a finish effect for two. Finally the tool returns to the tray and
 * GameplayCommonManager.NextTool advances the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeartTool : MonoBehaviour {

	SoundController _soundController;

	GameplayCommonManager _gameplayCommonManager;

	public GameObject moveableParent,stationaryParent;

	Image imgOfTool;

	Sprite spriteOfMovableTool,spriteOfMovableTool2,spriteOfStationaryTool;

	Vector3 stationartyPos;

	RectTransform _rectTransform;
	BoxCollider2D _boxCollider2D;

	public GameObject heartMachine;

	public GameObject finishParticle;

	int character;

	/// <summary>
	/// Cleared once the tool reaches its target; every drag and release handler checks it, so the
	/// finished tool can no longer be moved.
	/// </summary>
	bool canMove = true;

	Vector2 moveRectSize = new Vector2 (422, 494);
	Vector2 stationaryRectSize = new Vector2 (209, 176);

	TweenScale _tweenScaleOfTool;

	public GameObject hint3;

	/// <summary>
	/// Set only when a drag was accepted in step 3, so ObjectDrag ignores drags that began out of
	/// turn.
	/// </summary>
	bool isBegin;

	public GameObject movingTool;

	// Use this for initialization
	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayCommonManager = FindObjectOfType<GameplayCommonManager> ();
		StartCoroutine (LateRefrenceAssignerE ());
		character = MyUtils.GetInt (MyConstants.SELECTED_CHARACTER);
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Common/heart-machine-2");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Common/tray-heart-machine");
		spriteOfMovableTool2 = Resources.Load<Sprite> ("Common/heart-machine-1");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		// Local position under the original parent at startup; used as the return point after the
		// tool is reparented to stationaryParent.
		stationartyPos = transform.localPosition;
	}

	public void EnableTween(){
		_tweenScaleOfTool.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator LateRefrenceAssignerE(){
		yield return new WaitForSeconds (3);
	}

	public void ObjectPointerDown(){

	}

	public void ObjectPointerUp(){
		// Reached when the tool is released before touching the target: reparent, tween back over
		// 0.4 s, and restore the tray image and pulse.
		if(canMove && _gameplayCommonManager.processedTool == 3){
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", 0.4f, "islocal", true));
			_boxCollider2D.enabled = false;
			hint3.SetActive (false);
			_tweenScaleOfTool.enabled = true;
			movingTool.SetActive (false);
			imgOfTool.enabled = true;
		}
		// Runs on every release, so raycastTarget comes back 0.7 s later even when no drag was
		// accepted.
		StartCoroutine (reset ());
	}

	public void ObjectBeginDrag(){
		if (canMove && _gameplayCommonManager.processedTool == 3) {
			// Raycasts on this image stay off for the whole drag; reset turns them back on after
			// release.
			GetComponent<Image> ().raycastTarget = false;
			// Screen point placed 10 units in front of the main camera, so the tool sits under the
			// finger.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			// The collider is live only while dragging, so the target trigger can fire only from a
			// drag.
			_boxCollider2D.enabled = true;
			hint3.SetActive (true);
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			isBegin = true;
			movingTool.SetActive (true);
			imgOfTool.enabled = false;
		}
	}

	public void ObjectDrag(){
		if (canMove && _gameplayCommonManager.processedTool == 3 && isBegin) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag(){

	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "HeartToolCollider") {
			transform.SetParent (moveableParent.transform);
			canMove = false;
			hint3.SetActive (false);
			heartMachine.SetActive (true);
			// Turning off the target's collider stops the trigger from firing again.
			other.GetComponent<BoxCollider2D> ().enabled = false;
			transform.localPosition = new Vector3 (other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z);
			StartCoroutine (MoveBackE ());
		}
	}

	IEnumerator MoveBackE(){
		_soundController.PlayHeartbeatSound ();
		yield return new WaitForSeconds (5);
		_soundController.StopHeartbeatSound ();
		int ran = Random.Range (0, 2);

		finishParticle.SetActive (true);
		yield return new WaitForSeconds (2);
		finishParticle.SetActive (false);
		_soundController.PlayDoneEffectSound ();

		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.5f,"islocal",true));
		transform.SetParent (stationaryParent.transform);
		iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeed, "islocal", true));

		imgOfTool.enabled = true;
		movingTool.SetActive (false);
		_boxCollider2D.enabled = false;
		// Waits for the return tween before advancing, so the next tool's turn begins only once
		// this one is back.
		yield return new WaitForSeconds (MyConstants.moveBackSpeed);
		iTween.MoveTo (heartMachine.gameObject, iTween.Hash ("x", -450, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.3f);
		heartMachine.SetActive (false);
		_tweenScaleOfTool.enabled = false;
		_gameplayCommonManager.NextTool ();
	}

	IEnumerator reset(){
		yield return new WaitForSeconds (.7f);
		GetComponent<Image> ().raycastTarget = true;
	}
}
