/*
 * Handles the draggable marker that begins the marking step. While canMove is true it follows the
 * pointer, swaps to its movable image and shows its hint, and on release it eases back to
 * returningPos. Dropping it on the object tagged markerToolCollider hides this tool and activates
 * the marker animation object. It also sets that object's hasCollided flag so its first drag step
 * can play.
 */
using UnityEngine;
using System.Collections;

public class markerTool : MonoBehaviour 
{
	public GameObject toolStationaryImage,toolMovableImage;
	public Vector3 returningPos;
	public bool canMove;
	public BoxCollider2D markerCollid;
	public TweenScale toolScale;
	public Animator markerLineAnim;
	public GameObject hint;
	public GameObject markerAnimationGO;
	public markerAnimationScript _markerAnimationScript;
	public grinderTool _grinderTool;
	// Use this for initialization
	void Start () 
	{
		// The grinder stays locked until markerAnimationScript.MarkerReturn enables it.
		_grinderTool.canMove = false;
		canMove = true;
		toolScale.enabled = true;
		hint.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	public void BeginDrag()
	{
		Debug.Log("BeginDrag");
		if (canMove)
		{
			toolStationaryImage.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			toolMovableImage.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
			hint.SetActive(true);
			markerCollid.enabled = true;
			// Making the marker the last sibling draws it above the other UI while it is dragged.
			gameObject.transform.SetAsLastSibling();
			
			toolStationaryImage.SetActive(false);
			toolMovableImage.SetActive(true);
			toolScale.enabled = false;
			
		}
	}
	public void PointerUp()
	{
		if (canMove)
		{
			hint.SetActive(false);
			toolScale.enabled = true;
			markerCollid.enabled = false;
			iTween.MoveTo(gameObject, iTween.Hash("position",returningPos, "time",0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutBack));
			toolStationaryImage.SetActive(true);
			toolMovableImage.SetActive(false);
			StartCoroutine(reset());
		}
	}
	public void Drag()
	{
		if (canMove)
		{
			toolScale.enabled = false;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
		}
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.CompareTag("markerToolCollider") )
		{
			col.GetComponent<BoxCollider2D>().enabled = false;
			markerAnimationGO.SetActive(true);
			
			
			// Deactivating the object stops its coroutines, but the rest of this method still
			// runs.
			gameObject.SetActive(false);
			
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			hint.SetActive(false);
			canMove = false;
			Debug.Log("Has Collided True");
			_markerAnimationScript.hasCollided = true;

			toolStationaryImage.SetActive(false);
			toolMovableImage.SetActive(true);
			
		}
	}
	public void EnableTools()
	{
		
		markerAnimationGO.SetActive(true);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Restores raycasts on both images 0.7 s after release, after the 0.3 s return tween has
	/// ended.
	/// </summary>
	IEnumerator reset()
	{
		yield return new WaitForSeconds(0.7f);
		toolStationaryImage.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
		toolMovableImage.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
	}
}
