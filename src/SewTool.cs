/*
 * Drives a stitching tool over six gum stitch colliders. CanIntract moves the tool into play and
 * shows the first collider. Pointer down and drag keep the tool 30 pixels right of the pointer,
 * and release sends it to returningPos. Each stitch hit advances the cut sprite and reveals the
 * next collider. After the sixth hit, MoveBackE parks the tool and notifies nextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class SewTool : MonoBehaviour {


	private Vector3 offset;
	public Vector3 returningPos;
	bool isBegin;
	public bool canMove;
	public TweenScale _tweenScale;
	public BoxCollider2D _boxCollider2D;
	public GameObject stationaryParet;
	public Image imgCut;
	public Sprite[] cutSprite;
	public GameObject[] cutColliders;
	public int stitchCount=0;
	public GameObject finishParticle,nextTool;


	// Use this for initialization
	void Start () {
	
	}


	public void CanIntract()
	{
		canMove = true;
		_tweenScale.enabled = true;
		iTween.MoveTo (this.gameObject, iTween.Hash (
					"position", new Vector3 (149, 262, 0),
					"time", 0.4f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		cutColliders [0].SetActive (true);
	}

	// Update is called once per frame
	void Update () {

	}


	public void ObjectPointerDown()
	{
		GetComponent<Image> ().raycastTarget = false;
		if (canMove == true) {
			isBegin = true;
			// The +30 is in screen pixels, so the tool sits to the right of the finger.
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x + 30, Input.mousePosition.y, 10));
			_boxCollider2D.enabled = true;
			_tweenScale.enabled = false;
			transform.localScale = Vector3.one;
			SoundController._instance.PlayButtonTapSound ();


		}




	}

	public void ObjectDrag()
	{
		if(isBegin==true&&canMove==true)
		{
			this.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x + 30,Input.mousePosition.y,10));
		}
	}

	public void ObjectPointerUp()
	{
		if(canMove==true)
		{
			iTween.MoveTo (this.gameObject, iTween.Hash (
						"position", returningPos,
						"time", 0.4f,
						"islocal", true,
						"easetype", iTween.EaseType.linear
					));
			_tweenScale.enabled = true;
			_boxCollider2D.enabled = false;
		}
		StartCoroutine (reset());
	}
	void OnTriggerEnter2D(Collider2D other)   
	{
		// canMove is cleared on a hit so that one contact counts once. CanMoveE restores it after
		// 0.5 s; a release during that window does not send the tool back.
		if(other.gameObject.tag=="GumStitch" && canMove==true)
		{
			SoundController._instance.PlayPuttingTeethBackSound ();
			canMove = false;
			other.gameObject.SetActive(false);
			// stitchCount indexes cutSprite before the increment. For example, the first hit shows
			// cutSprite[0] and activates cutColliders[1], so both arrays need six entries.
			imgCut.sprite = cutSprite [stitchCount];
			stitchCount++;
			if (stitchCount<6) {
				cutColliders[stitchCount].SetActive(true);
				StartCoroutine (CanMoveE());
			} 
			else 
			{
				// After the sixth hit, canMove stays false, so the tool can no longer be dragged.
				MoveBack ();
				SoundController._instance.PlayDoneEffectSound ();
			}
				
			
			
			
		}



	}

	IEnumerator CanMoveE()
	{
		yield return new WaitForSeconds (0.5f);
		canMove = true;
	}

	public void MoveBack()
	{
		StartCoroutine (MoveBackE ());
	}


	IEnumerator MoveBackE()
	{
		// Turning the particle off and then on re-enables it even if it was still active.
		finishParticle.SetActive (false);
		finishParticle.SetActive (true);
		yield return new WaitForSeconds (1f);
		this.transform.parent = stationaryParet.gameObject.transform;
		iTween.MoveTo (this.gameObject, iTween.Hash (
					"position", returningPos,
					"time", 0.4f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		iTween.RotateTo (this.gameObject, iTween.Hash (
					"rotation", Vector3.zero,
					"time", 0.4f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));

		yield return new WaitForSeconds (0.4f);
		iTween.MoveTo (this.gameObject, iTween.Hash (
					"x", -507,
					"time", 0.4f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		nextTool.SendMessage ("DisableGumInjuryPopup");


	}


	IEnumerator reset()
	{
		yield return new WaitForSeconds (0.7f);
		GetComponent<Image> ().raycastTarget = true;
	}













}
