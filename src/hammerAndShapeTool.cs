/*
 * Drives a draggable tool that snaps onto one of three tagged targets and then unlocks the hammer
 * tool. After a 0.5 s move-in the tool can be dragged: hints show while it is held, and it eases
 * back to returningPos when released. On touching a target it marks that target's hint done, locks
 * itself and passes the target's second child image to hammerTool. hammerTool later returns it to
 * the tray and sets its canMove again.
 */
using UnityEngine;
using System.Collections;

public class hammerAndShapeTool : MonoBehaviour {

	public bool canMove;
	public TweenScale toolScale;
	public BoxCollider2D toolCollid;

	public Vector3 returningPos;
	public GameObject[] hints;
	public hintController _hintController;

	public hammerTool _hammerTool;
	public GameObject hint2,hint3;
	public GameObject hammerToolCollider;
	public GameObject shapeTool;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(IE_ToolsMoveIn());
		// Child 0 is the image whose raycastTarget is turned off during a drag and restored 0.7 s
		// later by reset.
		shapeTool = transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void BeginDrag()
	{
		if (canMove)
		{
			shapeTool.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			toolScale.enabled = false;
			gameObject.transform.localScale = Vector3.one;
			toolCollid.enabled = true;		
			_hintController.EnableHint(hints,true);
			// Keeps the hammer's drop target inactive while this tool is held; only a successful
			// snap in OnTriggerEnter2D enables it.
			hammerToolCollider.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	public void Drag()
	{
		if (canMove)
		{
			toolScale.enabled = false;
			gameObject.transform.localScale = Vector3.one;
			// The z of 10 is the distance from the camera used by ScreenToWorldPoint, so the tool
			// tracks the pointer on that plane.
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
			hammerToolCollider.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	public void PointerUp()
	{
		if (canMove)
		{
			toolScale.enabled = true;
			toolCollid.enabled = false;
			iTween.MoveTo(gameObject, iTween.Hash("position",returningPos, "time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			
			_hintController.DisableHint(hints,true);
			hammerToolCollider.GetComponent<BoxCollider2D>().enabled = false;
			StartCoroutine(reset());
		}
	}
	public IEnumerator IE_ToolsMoveIn()
	{
		gameObject.GetComponent<TweenPosition>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		canMove = true;
		toolScale.enabled = true;
	}
	
	public void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag("hammerAndShapeToolCollider") || col.gameObject.CompareTag("hammerAndShapeToolCollider2")|| col.gameObject.CompareTag("hammerAndShapeToolCollider3"))
		{
			_hintController.DisableHint(hints,true);
			col.GetComponent<BoxCollider2D>().enabled = false;
			hammerToolCollider.GetComponent<BoxCollider2D>().enabled = true;
			col.gameObject.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Image>().enabled = false;
			col.gameObject.transform.GetChild(0).gameObject.GetComponent<hintItem>().isDone = true;
			
			// Locks the drag handlers while the tool is attached; hammerTool sets canMove back to
			// true after the strikes.
			canMove = false;
			
			gameObject.transform.SetParent(col.gameObject.transform);
			gameObject.transform.localPosition = new Vector3(-60,51,0);
			gameObject.transform.localRotation = Quaternion.Euler (0f, 0f, -129.494f);
			
			_hammerTool.canMove = true;
			_hammerTool.toolScale.enabled = true;
			_hammerTool.toolCollid.enabled = true;
			
			// Child 1 of the target is the image the hammer fades in once its strikes finish.
			_hammerTool.toothAfterHammer = col.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>();
			
			StartCoroutine(reset());
		}
	}
	IEnumerator reset()
	{
		yield return new WaitForSeconds(0.7f);
		shapeTool.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
	}
}
