/*
 * Plucks the bad tooth on the first drag. OnMouseDrag repeats every dragged frame, so isPlucked
 * lets the animation start only once.
 */
using UnityEngine;
using System.Collections;

public class ToothReplace_Plier : MonoBehaviour {

	public GameObject movingPlier;
	public GameObject badTooth;
	bool isPlucked;

	void Start () {
	
	}

	public void OnMouseDrag () {		
		if (!isPlucked) {
			isPlucked = true;
			StartCoroutine (PlierAnimation ());
		}
	}

	IEnumerator PlierAnimation(){
		iTween.MoveTo (movingPlier, iTween.Hash ("y", 8.8f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.31f);
		// After the 0.3 s move, the tooth is parented to the plier so it moves with the plier.
		badTooth.transform.SetParent (movingPlier.transform);
		movingPlier.GetComponent<SpriteRenderer> ().enabled = false;
		movingPlier.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds (1);
		movingPlier.GetComponent<Animator> ().enabled = true;

	}
}
