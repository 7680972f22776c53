/*
 * Drives a tray tool that swaps to a larger sprite while dragged. When it touches the object
 * tagged MicroscopeCollider, it takes that object's place, shows panelTongueScreen and goes back
 * to the tray. ObjectBeginDrag starts a drag, ObjectDrag follows the pointer and ObjectPointerUp
 * sends the tool back, and canMove plus the manager's sideToolCollide flag gate all three. Start
 * must run first, since it caches the components, the two sprites and the tray position
 * stationartyPos that every return uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MicroscopeTool : MonoBehaviour {

	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent;
	public GameObject stationaryParent;
	private Image imgOfTool;
	private Sprite spriteOfMovableTool;
	private Sprite spriteOfStationaryTool;
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;

	/// <summary>
	/// Starts true so the tool can be dragged at once; the collision sets it false, and only
	/// EnableTween sets it true again.
	/// </summary>
	private bool canMove = true;
	public GameObject finishParticle;
	private int character;
	private Vector2 moveRectSize = new Vector2(422f,494f);
	private Vector2 stationaryRectSize = new Vector2(209f,176f);
	private TweenScale _tweenScaleOfTool;
	public GameObject hint;
	private GameObject otherGO;

	public GameObject bgTongueScreen;
	public GameObject panelTongueScreen;
	private Fade _fade;
	private bool isBegin = false;

	// Use this for initialization
	void Start () {
		_tweenScaleOfTool = GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		imgOfTool = GetComponent<Image> ();
		// Loads the dragged and tray sprites from Resources; the Image swaps between them, and
		// SetNativeSize resizes it to fit each one.
		spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/9");
		spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/9");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		// Captured once at start, so every return goes back to the tool's scene-load position, in
		// local space under stationaryParent.
		stationartyPos = transform.localPosition;
		_fade = FindObjectOfType<Fade> ();
	}

	public void EnableTween(){
		_tweenScaleOfTool.enabled = true;
		canMove = true;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ObjectPointerDown(){

	}

	public void ObjectPointerUp(){
		

		if (canMove && !GameplayMainManager.Instance.sideToolCollide) {
			// The tool is reparented before the local-space move, because stationartyPos is
			// relative to stationaryParent.
			transform.SetParent (stationaryParent.transform);
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain,
				"islocal", true, "easetype", iTween.EaseType.linear));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize();
			_boxCollider2D.enabled = false;
			_tweenScaleOfTool.enabled = true;
			hint.SetActive (false);
			GameplayMainManager.Instance.disableSideToolRaycasts ();
			// reset runs only when the release was accepted, and it restores raycasts 0.7 s later.
			StartCoroutine(reset());
		}
	}

	public void ObjectBeginDrag(){
		if (canMove && !GameplayMainManager.Instance.sideToolCollide) {
			// While dragging, raycasts are blocked both on this tool and on the side tools.
			GetComponent<Image>().raycastTarget = false;
			GameplayMainManager.Instance.disableSideToolRaycasts ();
			_soundController.PlayButtonTapSound ();
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize();
			_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
			// Turning the collider on here lets OnTriggerEnter2D fire only during a drag.
			_boxCollider2D.enabled = true;
			_tweenScaleOfTool.enabled = false;
			transform.localScale = Vector3.one;
			hint.SetActive (true);
			isBegin = true;
		}
	}

	public void ObjectDrag(){
		if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide) {
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10f));
		}
	}

	public void ObjectEndDrag(){

	}

	void OnTriggerEnter2D(Collider2D other){
		// canMove is set false right away, so the drag and release handlers ignore input from this
		// point on.
		if (other.gameObject.tag == "MicroscopeCollider") {
			_gameplayMainManager.toolSelected = true;
			canMove = false;
			otherGO = other.gameObject;
			this.transform.SetParent (moveableParent.transform);
			hint.SetActive (false);
			_soundController.PlayPuttingTeethBackSound ();
			// Glides to the collider's local position over 1 s; the collider object is destroyed
			// next, so this hit can happen only once.
			iTween.MoveTo (this.gameObject, iTween.Hash ("position", new Vector3 (other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z),
				"time", 1f, "islocal", true));
			Destroy (other.gameObject);
			StartCoroutine (MoveBackE ());
		}
	}

	IEnumerator MoveBackE(){
		panelTongueScreen.SetActive (true);
		canMove = false;
		// The 2 s wait keeps the tool over the target while panelTongueScreen is shown.
		yield return new WaitForSeconds (2f);
		imgOfTool.sprite = spriteOfStationaryTool;
		imgOfTool.SetNativeSize();
		iTween.RotateTo (gameObject, iTween.Hash("rotation",new Vector3(0f,0f,0f),"time", 0.5f,"islocal", true));
		transform.SetParent (stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		iTween.MoveTo (this.gameObject, iTween.Hash ("position", stationartyPos, "time", MyConstants.moveBackSpeedMain,
			"islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (MyConstants.moveBackSpeedMain);
		_boxCollider2D.enabled = false;
		// canMove stays false here, so the tool stays on the tray until EnableTween is called.
		_tweenScaleOfTool.enabled = false;
	}

	IEnumerator reset(){
		yield return new WaitForSeconds (0.7f);
		this.GetComponent<Image>().raycastTarget = true;
		GameplayMainManager.Instance.enableSideToolRaycasts ();
	}

}
