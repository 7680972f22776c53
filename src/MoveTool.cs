/*
 * Lets the player drag a side-panel tool and returns it to its slot. BeingDrag swaps the icon
 * Image for the child tool graphic, enables the trigger collider and shows hints. Drag follows the
 * pointer. EndDrag or MoveBack tween the tool home, then ChangeImages restores the icon and
 * EnableTool re-arms dragging. Tagging the object Untagged stops all three drag handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoveTool : MonoBehaviour {

	public Vector3 returnPosition;
	public float beginRot;
	public float endRot;
	public int totalCollisions;

	GameObject movingTool;
	Transform toolParent;
	int childNo;
	public Image[] hints;
	bool isFirstTime;
	bool isShowHints;
	public bool canBegin;
	public bool canDrag;

	void Start () {
		toolParent = gameObject.transform.parent;
		movingTool = gameObject.transform.GetChild (0).gameObject;
		childNo = gameObject.transform.GetSiblingIndex ();
		isShowHints = true;
		canBegin = true;
	}

	public void BeingDrag(){
		// canBegin stays false until EnableTool runs 0.5 s after a release, so a new drag cannot
		// start mid-return.
		if (gameObject.tag != "Untagged" && canBegin && !GameplayMainManager.Instance.sideToolCollide) {
			GameplayMainManager.Instance.disableSideToolRaycasts ();
			canBegin = false;
			movingTool.SetActive (true);
			GetComponent<Image>().enabled = false;
			// Removes any running tween so it cannot fight the new rotation.
			DestroyImmediate (GetComponent<iTween> ());
			iTween.RotateTo (gameObject, iTween.Hash ("z", beginRot, "time", 0.5, "easetype", iTween.EaseType.easeOutBack));
			// Moving the parent last draws it above the other UI siblings.
			gameObject.transform.parent.SetAsLastSibling ();
			GetComponent<BoxCollider2D>().enabled = true;

			if (!isFirstTime) {
				ResetHints ();
				isFirstTime = true;
			}
			ShowHints ();
			isShowHints = false;
			canDrag = true;
		}
	}
	public void Drag(){
		// Depth 10 keeps the world point at a fixed distance in front of the camera.
		if (gameObject.tag != "Untagged" && canDrag && !GameplayMainManager.Instance.sideToolCollide)
			gameObject.transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10));
	}

	public void EndDrag(){
		if (gameObject.tag != "Untagged" && !GameplayMainManager.Instance.sideToolCollide) {
			// Restores the parent captured in Start, in case the tool was reparented during the
			// drag.
			gameObject.transform.parent = toolParent;
			iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z", endRot, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
			GetComponent<BoxCollider2D>().enabled = false;

			DisableHints ();
			isShowHints = true;
			Invoke ("ChangeImages", 0.4f);
			canDrag = false;
			movingTool.tag = "Untagged";
		}
	}

	void ChangeImages(){
		movingTool.SetActive (false);
		GetComponent<Image> ().enabled = true;
		// childNo, captured in Start, puts the tool back at its original place among its siblings.
		gameObject.transform.SetSiblingIndex (childNo);
		Invoke ("EnableTool", 0.1f);
	}

	void EnableTool(){
		canBegin = true;
	}

	public void MoveBack(){
		// Untagging first turns later drag events into no-ops. The manager slides the tool away
		// after the same 0.6 s as the image swap.
		gameObject.tag = "Untagged";
		gameObject.transform.parent = toolParent;
		iTween.MoveTo (gameObject, iTween.Hash ("position", returnPosition, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (gameObject, iTween.Hash ("z", endRot, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		 GetComponent<BoxCollider2D>().enabled = false;
		Invoke ("ChangeImages", 0.6f);
		ToothCrown_Manager.instance.Invoke ("ToolOut", 0.6f);
	}

	public void ResetHints(){
		for (int i = 0; i < hints.Length; i++) {
			hints [i].enabled = true;
		}
	}

	public void ShowHints(){
		StartCoroutine (ShowHints_E ());
	}

	public void DisableHints(){
		print ("disable hints");
		for (int i = 0; i < hints.Length; i++) {
			hints [i].gameObject.SetActive (false);
		}
	}
	IEnumerator ShowHints_E (){
		yield return null;
		for (int i = 0; i < hints.Length; i++) {
			hints [i].CrossFadeAlpha (1, 0, false);
			hints [i].gameObject.SetActive (true);
		}
	}
}
