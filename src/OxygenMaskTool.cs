/*
 * Drives the oxygen-mask tool, the first treatment step, with the same drag-to-patient pattern as
 * the heart tool. Its handlers act only while processedTool is 1, and a release away from the
 * target returns it to its tray. Entering a collider tagged OxygenMaskCollider attaches the mask
 * to that target and starts the treatment. The oxygen sound and particles run for four seconds,
 * plus two seconds of finish effect. The mask then goes back to the tray with its tray sprite, and
 * GameplayCommonManager.NextTool moves play to step 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OxygenMaskTool : MonoBehaviour {

	SoundController _soundController;

	GameplayCommonManager _gameplayCommonManager;

	public GameObject moveableParent,stationaryParent;

	Image imgOfTool;

	Sprite spriteOfMovableTool,spriteOfStationaryTool;

	/// <summary>
	/// Local position under the original parent at startup, reused as the tray position after
	/// reparenting.
	/// </summary>
	Vector3 stationartyPos;

	RectTransform _rectTransform;
	BoxCollider2D _boxCollider2D;

	public GameObject oxygenParticle;

	public GameObject finishParticle;

	int character;

	/// <summary>
	/// Becomes false on reaching the mask target, after which the drag and release handlers do
	/// nothing.
	/// </summary>
	bool canMove = true;

	Vector2 moveRectSize = new Vector2 (422, 494);
	Vector2 stationaryRectSize = new Vector2 (209, 174);

	TweenScale _tweenScaleOfTool;

	public GameObject hint1;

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
		spriteOfMovableTool = Resources.Load<Sprite> ("Common/oxygen");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Common/tray-oxygen");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		stationartyPos = transform.localPosition;
	}

	public void EnableTween(){
		_tweenScaleOfTool.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator LateRefrenceAssignerE(){
		yield return new WaitForSeconds (1.5f);
		yield return new WaitForSeconds (1.5f);
	}

	public void ObjectPointerDown(){

	}

	public void ObjectPointerUp(){
		// Runs only for a drop that missed the target while step 1 is active; the tool tweens back
		// over 0.4 s.
		if(canMove && _gameplayCommonManager.processedTool == 1){
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", 0.4f, "islocal", true));
			imgOfTool.enabled = true;
			movingTool.SetActive (false);
			_boxCollider2D.enabled = false;
			hint1.SetActive (false);
			_tweenScaleOfTool.enabled = true;
		}
		// Always scheduled, so raycasts return 0.7 s after any release.
		StartCoroutine (reset ());
	}

	public void ObjectBeginDrag(){
		if (canMove && _gameplayCommonManager.processedTool == 1) {
			GetComponent<Image> ().raycastTarget = false;
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			imgOfTool.enabled = false;
			movingTool.SetActive (true);
			_boxCollider2D.enabled = true;
			hint1.SetActive (true);
			_tweenScaleOfTool.enabled = false;
			// Carried at 1.2 scale, with the pulse tween switched off just above.
			transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			isBegin = true;
		}
	}

	public void ObjectDrag(){
		if (canMove && _gameplayCommonManager.processedTool == 1 && isBegin) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag(){
		
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "OxygenMaskCollider") {
			// Parented to the target and set 20 units right of its centre, so the mask stays on
			// the patient while the treatment plays.
			transform.SetParent (other.transform);
			canMove = false;
			hint1.SetActive (false);
			oxygenParticle.SetActive (true);
			// Disabling the target's collider keeps the trigger from starting the treatment twice.
			other.GetComponent<BoxCollider2D> ().enabled = false;
			transform.localPosition = new Vector3 (20, 0, 0);
			StartCoroutine (MoveBackE ());
		}
	}

	IEnumerator MoveBackE(){
		_soundController.PlayOxygenMaskSound ();
		yield return new WaitForSeconds (4);
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (2);
		finishParticle.SetActive (false);
		oxygenParticle.SetActive (false);
		_soundController.StopOxygenMaskSound ();
		_soundController.PlayDoneEffectSound ();

		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.5f,"islocal",true));
		transform.SetParent (stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeed, "islocal", true,"easetype",iTween.EaseType.linear));

		// Swaps to the tray sprite and resizes the image to that sprite's native pixel size.
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		imgOfTool.enabled = true;
		movingTool.SetActive (false);
		_boxCollider2D.enabled = false;
		// Waits for the move back before stopping the pulse and advancing to step 2.
		yield return new WaitForSeconds (MyConstants.moveBackSpeed);
		_tweenScaleOfTool.enabled = false;
		_gameplayCommonManager.NextTool ();
	}

	IEnumerator reset(){
		yield return new WaitForSeconds (.7f);
		GetComponent<Image> ().raycastTarget = true;
	}
}
