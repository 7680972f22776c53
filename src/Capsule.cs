/*
 * A draggable capsule that the player drops onto a trigger tagged MedicineCollider; it then plays
 * a drop-and-wiggle animation, activates teethFillingAnimGO and destroys itself. The drag handlers
 * move it with the pointer only while canMove holds and count is above 1. Medicine raises count
 * each time it finishes, so the capsule stays locked until that has happened. Releasing it before
 * a hit snaps it back to the local position recorded in Start and turns its collider off again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Capsule : MonoBehaviour
{
	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;

	public GameObject moveableParent, stationaryParent;
	private Vector3 stationartyPos;
	private BoxCollider2D _boxCollider2D;

	public int count;

	public GameObject teethFillingAnimGO;

	private int processedTeethCount;

	public GameObject hint;

	private bool canMove=true;

	// Use this for initialization
	void Start ()
	{
		_soundController = FindObjectOfType<SoundController> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();

		_boxCollider2D = GetComponent<BoxCollider2D> ();

		// Recorded once at start, and every release tweens back to this local position, so the
		// capsule must begin in its resting place.
		stationartyPos = transform.localPosition;

		_soundController.PlayPopupWooshSound();
	}

	public void EnableTween(){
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
		if (canMove) {
			transform.SetParent (stationaryParent.transform);
			iTween.MoveTo (gameObject, iTween.Hash ("position", stationartyPos, "time", 0.4f, "islocal", true));

			// The collider is on only during a drag, so the trigger can fire only while the player
			// is carrying the capsule.
			_boxCollider2D.enabled = false;

			hint.SetActive(false);
		}
	}

	public void ObjectBeginDrag ()
	{
		if (canMove && count>1) {
			_soundController.PlayButtonTapSound ();
			// The z of 10 is the distance in front of the camera at which the screen point is
			// turned into a world position.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
			_boxCollider2D.enabled = true;
			hint.SetActive(true);
			transform.localScale = Vector3.one;
		}
	}

	public void ObjectDrag ()
	{
		if (canMove && count>1) {
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}

	public void ObjectEndDrag ()
	{
	}
		
	void OnTriggerEnter2D (Collider2D other)
	{
		
		if (other.gameObject.tag == "MedicineCollider") {
			_soundController.PlayPuttingTeethBackSound();
			// Cleared so that a later pointer-up no longer snaps the capsule back and later drags
			// are ignored.
			canMove = false;
			hint.SetActive(false);
			transform.SetParent (moveableParent.transform);
			Debug.Log ("medicine collider");
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(other.transform.localPosition.x,other.transform.localPosition.y,other.transform.localPosition.z), "time",0.3f,"islocal",true));
			StartCoroutine (MedicineDropAnimE ());
		}
	}

	IEnumerator MedicineDropAnimE(){
		yield return new WaitForSeconds (1f);
		// Timing after the trigger: the 5s slide toward local y 52 starts at 1s, the +20 then -20
		// tilt takes 1.6s, and the remaining waits add 2.25s, so Destroy runs at about 4.85s,
		// before the slide would end at 6s.
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(transform.localPosition.x,52,transform.localPosition.z), "time",5f,"islocal",true));
		for (int i = 0; i < 1; i++) {
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,0,20), "time",1f,"islocal",true));
			yield return new WaitForSeconds(0.8f);
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,0,-20), "time",1f,"islocal",true));
			yield return new WaitForSeconds(0.8f);
		}
		_soundController.PlayGermsKillingPuchukSound ();
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,0,0), "time",1f,"islocal",true));
		teethFillingAnimGO.SetActive(true);
		yield return new WaitForSeconds (1f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.25f);
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		Destroy (gameObject);
	}
}
