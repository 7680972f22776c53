/*
 * Handles a tool that is dragged to a piece of dirt, picks it up and drops it in a tray. The
 * public Object methods move the tool with the pointer. Trigger contacts with the dirt and tray
 * colliders flip haveAlreadyLeaf. Dropping into the tray runs MoveBackE, which returns the tool,
 * slides the tray away and opens the next panel. canMove gates all movement; it starts false,
 * EnableTween sets it, and MoveBackE clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlasBlackDirtTool : MonoBehaviour {

	private Vector2 moveRectSize = new Vector2 (422, 494);
	private Vector2 stationaryRectSize = new Vector2 (209, 176);
	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject moveableParent,stationaryParent;
	private bool canMove,isBegin;
	private Image imgOfTool; 
	private Sprite spriteOfMovableTool,spriteOfStationaryTool,spriteOfMovableTool2;
	private Vector3 stationartyPos;
	private RectTransform _rectTransform;
	private BoxCollider2D _boxCollider2D;
	public GameObject finishParticle;
	private int character=0;
	private TweenScale _tweenScaleOfTool;
	private bool haveAlreadyLeaf;
	private BlackDirtTray _blackDirtTray;
	public GameObject blackDirtTrayGO;
	private int leafCount;
	public GameObject hint,teethTray;
	public GameObject goldenToothPanel;
	public GameObject greenOxygenParticle;

	// Use this for initialization
	void Start () {

		_tweenScaleOfTool = this.GetComponent<TweenScale> ();
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Gameplay/ToolsMove/2");
		spriteOfStationaryTool = Resources.Load<Sprite> ("Gameplay/Tray/2");
		spriteOfMovableTool2 = Resources.Load<Sprite> ("Gameplay/ToolsMove/2-1");
		_rectTransform = GetComponent<RectTransform> ();
		_boxCollider2D = GetComponent<BoxCollider2D> ();
		// Captured in Start, before any drag reparents the tool, so every later return tweens back
		// to this local position.
		stationartyPos = this.transform.localPosition;
		_blackDirtTray = blackDirtTrayGO.GetComponent<BlackDirtTray> ();


	}


	public void EnableTween()
	{
		_tweenScaleOfTool.enabled = true;
		canMove = true;
	}




	// Update is called once per frame
	void Update () {

		// While it carries dirt, the tool follows the pointer every frame and not only during drag
		// events, so it keeps following until it reaches the tray.
		if(canMove==true&&haveAlreadyLeaf==true)
		{
			// ScreenToWorldPoint with z = 10 places the point 10 units in front of the main
			// camera; the drag handlers use the same conversion.
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x ,Input.mousePosition.y , 10));
		}
	}

	public void ObjectPointerDown()
	{
		
	}
	public void ObjectPointerUp()
	{
		if(canMove==true)
		{
			// On release only an empty tool is sent back. A loaded tool stays where it is and
			// keeps following the pointer through Update.
			if (!GameplayMainManager.Instance.sideToolCollide && haveAlreadyLeaf == false) {
				this.transform.SetParent (stationaryParent.transform);
				_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
				iTween.MoveTo (this.gameObject, iTween.Hash (
							"position", stationartyPos,
							"time", MyConstants.moveBackSpeedMain,
							"islocal", true,
							"easetype", iTween.EaseType.linear
						));
				imgOfTool.sprite = spriteOfStationaryTool;
				imgOfTool.SetNativeSize ();
				_boxCollider2D.enabled = false;
				hint.SetActive (false);
				_tweenScaleOfTool.enabled = true;
			
			}
		}
		// Side-tool raycasts are turned off on every release. reset turns them back on after 0.7
		// s, together with this image's raycastTarget, which ObjectBeginDrag cleared.
		GameplayMainManager.Instance.disableSideToolRaycasts ();
		StartCoroutine (reset());
	}


	public void ObjectBeginDrag()
	{
		GetComponent<Image> ().raycastTarget = false;
		if(canMove==true)
		{
			if (!GameplayMainManager.Instance.sideToolCollide ) {
				GameplayMainManager.Instance.disableSideToolRaycasts ();
				this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x ,Input.mousePosition.y , 10));
				// The sprite swap, collider, hint and scale reset apply only to an empty tool. The
				// box collider must be on for the trigger checks in OnTriggerEnter2D.
				if(haveAlreadyLeaf==false)
				{
					imgOfTool.sprite = spriteOfMovableTool;
					imgOfTool.SetNativeSize ();
					_boxCollider2D.enabled = true;
					hint.SetActive (true);
					_tweenScaleOfTool.enabled = false;
					transform.localScale = Vector3.one;
				}
				_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
				_soundController.PlayButtonTapSound ();
				isBegin = true;
			}
		}
		
	}

	public void ObjectDrag()
	{

		if(canMove==true&&isBegin==true)
		{
			if (!GameplayMainManager.Instance.sideToolCollide) {
				this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x ,Input.mousePosition.y , 10));
			}
		}
	
	}
	public void ObjectEndDrag()
	{





	}




	void OnTriggerEnter2D(Collider2D other)   
	{
		// Picking up reparents the tool under moveableParent and swaps in the loaded sprite. It
		// also destroys the dirt object, so that dirt cannot be picked up twice.
		if(other.gameObject.tag=="BlackDirtCollider" && haveAlreadyLeaf==false)
		{
			this.transform.SetParent (moveableParent.transform);
			_gameplayMainManager.toolSelected = true;
			Debug.Log ("Leaf Collided");
			haveAlreadyLeaf = true;
			Destroy (other.gameObject);
			imgOfTool.sprite = spriteOfMovableTool2;
			_blackDirtTray.TweenEnable ();
			_soundController.PlayPuttingTeethBackSound();
		}

		 if(other.gameObject.tag=="BlackDirtTrayCollider" && haveAlreadyLeaf==true)
		{
			haveAlreadyLeaf = false;
			leafCount++;
			imgOfTool.sprite = spriteOfMovableTool;
			_soundController.PlayPuttingTeethBackSound();
			_blackDirtTray.Dirt ();
			StartCoroutine (MoveBackE ());
		}


    }


	IEnumerator MoveBackE()
	{
		// canMove is cleared first so that Update stops moving the tool and does not override the
		// return tween.
		canMove = false;
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (2f);
		finishParticle.SetActive (false);
		_soundController.PlayDoneEffectSound ();
		iTween.RotateTo (this.gameObject, iTween.Hash (
					"rotation", new Vector3 (0, 0, 0),
					"time", 0.5f,
					"islocal", true
				));
		transform.SetParent(stationaryParent.transform);
		_rectTransform.pivot = new Vector2 (0.5f, 0.5f);
		imgOfTool.sprite = spriteOfStationaryTool;
	
		iTween.MoveTo (this.gameObject, iTween.Hash (
					"position", stationartyPos,
					"time", MyConstants.moveBackSpeedMain,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		imgOfTool.SetNativeSize ();

		// This wait uses MyConstants.moveBackSpeed before the tray slides to local x -615, while
		// the tool's own return tween used moveBackSpeedMain.
		yield return new WaitForSeconds (MyConstants.moveBackSpeed);
		iTween.MoveTo (this.blackDirtTrayGO.gameObject, iTween.Hash (
					"position", new Vector3 (-615, 0, 0),
					"time", 0.5f,
					"islocal", true
				));
		_boxCollider2D.enabled = false;
		greenOxygenParticle.SetActive (false);
		yield return new WaitForSeconds (0.7f);
		_tweenScaleOfTool.enabled = false;
		// Either the golden tooth flag or career mode opens the golden tooth panel at once;
		// otherwise the teeth tray appears after one more second.
		if (MyUtils.GetBool (MyConstants.GAMEPLAY_GOLDENTOOTH) || MyUtils.GetBool (MyConstants.CAREER_MODE)) {
			goldenToothPanel.SetActive (true);
		} else {
			yield return new WaitForSeconds (1f);
			teethTray.SetActive (true);
		}
		yield return new WaitForSeconds (1f);
		StartCoroutine (reset ());

	}



	IEnumerator reset()
	{
		yield return new WaitForSeconds (0.7f);
		GameplayMainManager.Instance.enableSideToolRaycasts ();
		GetComponent<Image> ().raycastTarget = true;
	}








}
