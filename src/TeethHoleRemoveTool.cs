/*
 * A draggable drilling tool that removes holes from two teeth, using one of two sprite variants
 * chosen at random in Start. canMove starts false, so the tool does nothing until EnableTween is
 * called. Dragging shows the moving sprite and turns on its collider. Hitting a trigger tagged
 * BlackHoleCollider parents the tool to that hole, runs DrillAnimE and reveals the left or right
 * inner view. processedTeethCount is shared by these paths: after the first hole the tool returns
 * to rest, and after the second MoveBackE sends it home with canMove false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TeethHoleRemoveTool : MonoBehaviour
{
	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;

	public GameObject moveableParent, stationaryParent;
	private bool canMove;
	private Image imgOfTool;
	public Sprite[] moveableSprite, stationarySprite;
	private Sprite spriteOfMovableTool, spriteOfStationaryTool;
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;

	public GameObject finishParticle;

	private int character;

	private TweenScale _tweenScaleOfTool;

	public int processedTeethCount;

	public GameObject leftInnerViewTeeth, rightInnerViewTeeth;

	private string otherName;
	private GameObject otherGO;

	public GameObject bar1, bar2;

	private Vector2 moveRectSize = new Vector2(422,494);
	private Vector2 stationaryRectSize = new Vector2(209,176);

	public GameObject hintParent, hint1, hint2;

	private bool isBegin;

	private int random;
	private float offsetX,offsetY;

	// Use this for initialization
	void Start ()
	{
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();

		imgOfTool = GetComponent<Image> ();
		// Random.Range with int bounds excludes the upper bound, so random is 0 or 1 and indexes
		// both sprite arrays; each array needs at least two entries.
		random = Random.Range (0, 2);
		Debug.Log ("Random: " + random);
		imgOfTool.sprite = stationarySprite [random];
		spriteOfMovableTool = moveableSprite [random];
		spriteOfStationaryTool = stationarySprite [random];
		imgOfTool.SetNativeSize ();
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();

		// offsetX and offsetY are the local position the tool moves to inside the hole it hits;
		// variant 1 also shifts the collider, and variant 0 keeps the offset set on the component.
		if (random == 0) {
			offsetX = 87f;
			offsetY = -183f;
		} else if (random == 1) {
			_boxCollider2D.offset = new Vector2 (-32, 229);
			offsetX = 60;
			offsetY = -242;
		}

		stationartyPos = transform.localPosition;
	}

	public void EnableTween(){
		// Example: after the first hole processedTeethCount is 1, so this call re-enables the
		// tool; after the second hole it is 2 and the call does nothing.
		if (processedTeethCount < 2) {
			_tweenScaleOfTool.enabled = true;
			canMove = true;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ObjectPointerDown ()
	{
	}

	public void ObjectPointerUp ()
	{

		// Skipped while the tool is locked in a hole or sent home, or while sideToolCollide is
		// set, but reset still runs below to restore the raycast target cleared in
		// ObjectBeginDrag.
		if (canMove && !GameplayMainManager.Instance.sideToolCollide) {
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true,"easetype",iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();

			_boxCollider2D.enabled = false;

			// The idle scale tween resumes only if a drag actually began, so a plain tap leaves it
			// as it was.
			if (isBegin) {
				_tweenScaleOfTool.enabled = true;
			}
			hintParent.SetActive (false);
		}
		StartCoroutine (reset ());
	}

	void OneToolProcessed(){
		if (canMove) {
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true,"easetype",iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();

			_boxCollider2D.enabled = false;
			// Unlike a release, this stops the idle scale tween, so the tool waits at rest until
			// EnableTween restarts it.
			_tweenScaleOfTool.enabled = false;
			hintParent.SetActive (false);
		}
	}

	public void ObjectBeginDrag ()
	{
		// Cleared at the start of every drag, even when the drag is refused; only reset turns it
		// back on.
		GetComponent<Image>().raycastTarget = false;
		if (canMove && !GameplayMainManager.Instance.sideToolCollide) {
			_soundController.PlayButtonTapSound ();
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();
			// The moving sprite is held off-centre, so the pivot changes with it; every return to
			// rest sets the pivot back to the centre.
			_rectTransform.pivot = new Vector2 (0.2f, 0.7f);
			_boxCollider2D.enabled = true;
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			hintParent.SetActive (true);
			isBegin = true;
		}
	}

	public void ObjectDrag ()
	{
		if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag ()
	{
	}

	public void OneTeethProcess(){
		StartCoroutine (OneTeethProcessE ());
	}

	IEnumerator OneTeethProcessE(){
		canMove = false;
		_boxCollider2D.enabled = false;
		yield return new WaitForSeconds (1f);
		_boxCollider2D.enabled = true;
		canMove = true;
		processedTeethCount++;
		Debug.Log ("processed " + processedTeethCount);

		if (processedTeethCount > 3) {
			StartCoroutine(MoveBackE());
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "BlackHoleCollider") {
			_gameplayMainManager.toolSelected = true;
			transform.SetParent(other.transform);

			iTween.ScaleTo (other.transform.GetChild(0).gameObject, iTween.Hash ("scale", new Vector3 (1.4f, 1.4f, 1.4f), "time", 1.2f, "islocal", true,"easetype",iTween.EaseType.linear));

			Debug.Log ("collided with" + other.name);

			if (other.gameObject.name == "1") {
				hint1.SetActive (false);
			} else if (other.gameObject.name == "2") {
				hint2.SetActive (false);
			}
				
			canMove = false;
			isBegin = false;
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (offsetX,offsetY,0f), "time", 0.5f, "islocal", true));
			// Turning off the hole's collider keeps the same hole from being drilled twice.
			other.GetComponent<BoxCollider2D>().enabled=false;
			otherName = other.name;
			otherGO = other.gameObject;
			processedTeethCount++;
			StartCoroutine (DrillAnimE ());
		}
	}

	IEnumerator DrillAnimE(){
		_soundController.PlayTeethFillingSound ();
		yield return new WaitForSeconds (0.5f);
		// 30 rounds of a 5-unit diagonal shake and its reverse, 0.1s per round, give 3s of
		// drilling that ends where it started.
		for (int i = 0; i < 30; i++) {
			transform.localPosition = new Vector3 (transform.localPosition.x - 5f, transform.localPosition.y + 5f, transform.localPosition.z);
			yield return new WaitForSeconds (0.05f);
			transform.localPosition = new Vector3 (transform.localPosition.x + 5f, transform.localPosition.y - 5f, transform.localPosition.z);
			yield return new WaitForSeconds (0.05f);
		}
		_soundController.StopTeethFillingSound ();
		if (otherName == "1") {
			leftInnerViewTeeth.SetActive (true);
			_gameplayMainManager.DisableGreenOxygen ();
		} else if (otherName == "2") {
			rightInnerViewTeeth.SetActive (true);
			_gameplayMainManager.DisableGreenOxygen ();
		}

		// Set before OneToolProcessed, whose body runs only when canMove is true.
		canMove = true;

		// First hole: the count is 1, so the tool goes back to rest and toolSelected is cleared.
		// Second hole: the count is 2, so MoveBackE ends its use.
		if (processedTeethCount > 1) {
			StartCoroutine(MoveBackE());
		} else{
			OneToolProcessed();
			_gameplayMainManager.toolSelected = false;
		}
		yield return new WaitForSeconds (3f);
		StartCoroutine (reset ());
	}

	//Move back animation
	IEnumerator MoveBackE(){
		gameObject.layer = 4;
		hintParent.SetActive (false);
		// canMove is cleared and the collider is turned off, so the tool stays at rest unless
		// another call enables it again.
		canMove = false;
		iTween.RotateTo (gameObject, iTween.Hash ("rotation", new Vector3 (0, 0, 0), "time", 0.5f, "islocal", true));
		transform.SetParent (stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);

		imgOfTool.sprite = spriteOfStationaryTool;
		iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
		imgOfTool.SetNativeSize ();

		_boxCollider2D.enabled = false;


		// Waits as long as the return tween takes, so the done sound plays when the tool arrives.
		yield return new WaitForSeconds (MyConstants.moveBackSpeedMain);

		_soundController.PlayDoneEffectSound ();
		_tweenScaleOfTool.enabled = false;
	}

	IEnumerator reset(){
		yield return new WaitForSeconds (0.7f);
		GetComponent<Image>().raycastTarget = true;
	}
}
