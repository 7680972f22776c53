/*
 * After MyConstants.NURSE_ANIM_TIME seconds, slides the nurse to local (384, -363) over 0.4 s,
 * then deactivates this object. The mini game managers wait the same delay before starting.
 */
using UnityEngine;
using System.Collections;

public class NurseStory : MonoBehaviour {

	public GameObject nurse;

	// Use this for initialization
	void Start () {
		StartCoroutine (NurseGoingBackE ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator NurseGoingBackE () {
		yield return new WaitForSeconds (MyConstants.NURSE_ANIM_TIME);
		iTween.MoveTo (nurse.gameObject, iTween.Hash ("position", new Vector3 (384f, -363f, 0), "time", 0.4, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.4f);
		this.gameObject.SetActive (false);
	}
}
