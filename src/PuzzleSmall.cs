/*
 * Makes one puzzle piece draggable. Dragging shows its large sprite and enables its trigger, and
 * releasing without a match tweens it back to its start with the small sprite. Touching the target
 * with the matching name locks the piece in place. After a short bounce, the piece reports to the
 * PuzzleManager, which counts completed pieces. spriteNumber selects both sprites from the
 * PuzzleBig and PuzzleSmall resource folders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PuzzleSmall : MonoBehaviour {

	private SoundController _soundController;
	private Image imgOfTool; 
	
	private Sprite spriteOfMovableTool,spriteOfStationaryTool;
	private BoxCollider2D _boxCollider2D;
	private Vector3 stationartyPos;
	public string spriteNumber;
	private bool canMove=true;
	private PuzzleManager _puzzleManager;
	public GameObject puzzleManagerGO;
	
	// Use this for initialization
	void Start () {
		
		// Captured before any drag, so a release can return the piece to this position.
		stationartyPos = this.transform.localPosition;
		imgOfTool = GetComponent<Image> ();
		spriteOfMovableTool = Resources.Load<Sprite> ("Gameplay/TeethPuzzle/PuzzleBig/"+spriteNumber);
		spriteOfStationaryTool = Resources.Load<Sprite> ("Gameplay/TeethPuzzle/PuzzleSmall/"+spriteNumber);
		_boxCollider2D = GetComponent<BoxCollider2D> ();
        _puzzleManager = puzzleManagerGO.GetComponent<PuzzleManager>();
        _soundController = FindObjectOfType<SoundController>();




	}
	
	// Update is called once per frame
	void Update () {
		

	}

	public void ObjectPointerUp()
	{
		// canMove is false once the piece has attached, so the release that follows a match does
		// not pull it back.
		if(canMove==true)
		{
			iTween.MoveTo (this.gameObject, iTween.Hash (
						"position", stationartyPos,
						"time", 0.4f,
						"islocal", true
					));
			imgOfTool.sprite = spriteOfStationaryTool;
			imgOfTool.SetNativeSize ();
			_boxCollider2D.enabled = false;
		}
		StartCoroutine (reset());

	}

	public void ObjectBeginDrag()
	{
		if (canMove == true) {
			GetComponent<Image> ().raycastTarget = false;
			_soundController.PlayButtonTapSound ();
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x ,Input.mousePosition.y , 10));
			imgOfTool.sprite = spriteOfMovableTool;
			imgOfTool.SetNativeSize ();
			_boxCollider2D.enabled = true;
		}
	}

	public void ObjectDrag()
	{

		if (canMove == true) {
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x,Input.mousePosition.y,10));
		}
	}

	void OnTriggerEnter2D(Collider2D other)   
	{
		// Pieces match their target by GameObject name, so each piece and its PuzzleBig target
		// need identical names; any other name is ignored.
		if (other.gameObject.tag == "PuzzleBig" && other.gameObject.name==this.gameObject.name) {
			canMove = false;
			// Both colliders are disabled so that the same pair cannot trigger again and call
			// PuzzleComplete twice.
			other.GetComponent<BoxCollider2D>().enabled=false;
			_boxCollider2D.enabled = false;
			iTween.MoveTo (this.gameObject, iTween.Hash (
						"position", other.transform.localPosition,
						"time", 0.2f,
						"islocal", true
					));
			 StartCoroutine (PuzzleAttachE()); 
			_soundController.PlayPuttingTeethBackSound();
		}




	}


	IEnumerator PuzzleAttachE()
	{
		// The wait lets the 0.2 s snap tween finish before the bounce.
		yield return new WaitForSeconds (0.4f);

		iTween.ScaleTo (this.gameObject, iTween.Hash (
					"scale", new Vector3 (1.3f, 1.3f, 1.3f),
					"time", 0.15f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		yield return new WaitForSeconds (0.13f);
		iTween.ScaleTo (this.gameObject, iTween.Hash (
					"scale", new Vector3 (1, 1, 1),
					"time", 0.15f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		yield return new WaitForSeconds (0.13f);
		_puzzleManager.PuzzleComplete();
	}

	IEnumerator reset()
	{
		yield return new WaitForSeconds (0.7f);
		GetComponent<Image> ().raycastTarget = true;
	}


}
