/*
 * Controls tool 8, a piece dragged onto the teeth puzzle. EnableTween arms it with a pulsing scale
 * and the canMove flag. Dragging follows the pointer, and releasing early snaps it back to its
 * tray position. Hitting a "TeethPuzzleCollider" trigger moves it onto that spot and removes the
 * trigger. Both that path and a tap while tool 8 is selected run MoveBackE, which returns the tool
 * to the tray and calls NextTool.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TeethPuzzleTool : MonoBehaviour
{

	SoundController _soundController;
	GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent;
	public GameObject stationaryParent;
	private bool canMove;
	Image imgOfTool;
	Sprite spriteOfMovableTool;
	Sprite spriteOfStationaryTool;
	Sprite spriteOfMovableTool2;
	Vector3 stationartyPos;
	RectTransform _rectTransform;
	Vector2 moveRectSize = new Vector2 (422, 494);
	Vector2 stationaryRectSize = new Vector2 (209,176);
	BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;
	int character;
	TweenScale _tweenScaleOfTool;
	public GameObject hint;
	GameObject otherGO;
	public GameObject teethPuzzlePanel;
	public GameObject bar2;
	public GameObject bar3;
	bool isBegin;
	bool isClicked;

	void Start ()
	{
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();

		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/8");
		spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/8");
		spriteOfMovableTool2 = Resources.Load<Sprite> ("Gameplay/ToolsMove/8-1");

		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D>();
		// Local position in the tray at start, used as the target for every return move.
		stationartyPos = transform.localPosition;

	}
	public void EnableTween()
	{
		_tweenScaleOfTool.enabled = true;
		canMove = true;
	}
	void Update ()
	{
	}

	public void ObjectPointerDown ()
	{
		// isClicked is never cleared here, so a tap can run MoveBackE only once.
		if (_gameplayMainManager.currentSelectedTool == 8 && !isClicked) {
			isClicked = true;
			_gameplayMainManager.toolSelected = true;
			StartCoroutine (MoveBackE ());
		}
	}

	public void ObjectPointerUp ()
	{
		// canMove is still true only if no puzzle trigger was reached, so this path returns the
		// tool without advancing the game.
		if (canMove && !GameplayMainManager.Instance.sideToolCollide) {
		transform.SetParent (stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true,"easetype",iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();
		_boxCollider2D.enabled = false;
		_tweenScaleOfTool.enabled = true;
		hint.SetActive (false);
		}
		// Runs on every release, and the reset coroutine turns side tool raycasts back on after
		// 0.7 seconds.
		GameplayMainManager.Instance.disableSideToolRaycasts ();
		StartCoroutine (reset ());
	}

	public void ObjectBeginDrag ()
	{
		
		if (canMove && !GameplayMainManager.Instance.sideToolCollide) {
			GameplayMainManager.Instance.disableSideToolRaycasts ();
			// Stops the tool's own image from catching raycasts while it is dragged; reset
			// restores it.
			GetComponent<Image> ().raycastTarget = false;

			// A depth of 10 turns the mouse point into a world position in front of the camera.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
		
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();

			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);

			_boxCollider2D.enabled = true;
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			// ObjectDrag moves the tool only after a begin-drag has passed the same checks.
			isBegin = true;
		}
	}

	public void ObjectDrag ()
	{
		
		
		if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide) {
			
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
		
		}
	}

	public void ObjectEndDrag ()
	{
		
	}

	void OnTriggerEnter2D (Collider2D other)
	{

		if (other.gameObject.tag == "TeethPuzzleCollider") {
			
			otherGO = other.gameObject;
			transform.SetParent (moveableParent.transform);
			hint.SetActive (false);
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z), "time", 1f, "islocal", true));
		

				// Destroying the trigger stops it from matching again.
				Destroy (other.gameObject);


			StartCoroutine (MoveBackE ());
		}
	}

	IEnumerator MoveBackE ()
	{
		// This is cleared first, so drag and release handlers ignore input during the return.
		canMove = false;
		_soundController.PlayPuttingTeethBackSound ();
		teethPuzzlePanel.SetActive (true);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize ();
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,0,0),"time",0.5f, "islocal",true));
		transform.SetParent (stationaryParent.transform);

		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true,"easetype",iTween.EaseType.linear));


		// Waiting for the tween's own duration means the collider change and NextTool happen after
		// the tool is back in place.
		yield return new WaitForSeconds (MyConstants.moveBackSpeedMain);
		_boxCollider2D.enabled = false;
		_tweenScaleOfTool.enabled = false;

		_gameplayMainManager.NextTool ();
	}
	IEnumerator reset ()
	{
		yield return new WaitForSeconds(0.7f);
		GetComponent<Image> ().raycastTarget = true;
		GameplayMainManager.Instance.enableSideToolRaycasts ();
	}
}
