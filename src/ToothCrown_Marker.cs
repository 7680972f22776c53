/*
 * Draws the marker line at MarkerCollider. Both colliders are disabled so this fires once, and the
 * marker is parked on the collider at a fixed offset and angle. MarkerDrawLine plays after 0.3 s,
 * and MoveBack is sent 1.2 s later.
 */
using UnityEngine;
using System.Collections;

public class ToothCrown_Marker : MonoBehaviour {

	public Animation markerAnimation;

	void Start () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.name == "MarkerCollider") {
			other.enabled = false;
			GetComponent<Collider2D>().enabled = false;
			gameObject.tag = "Untagged";
			transform.SetParent (other.transform);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(250,150,0), "time", 0.1f, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 40 , "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			other.transform.GetChild (0).gameObject.SetActive (false);
			StartCoroutine (MarkerAnimation ());
		}
	}

	IEnumerator MarkerAnimation(){
		yield return new WaitForSeconds (0.3f);
		markerAnimation.Play ("MarkerDrawLine");
		yield return new WaitForSeconds (1.2f);
		SendMessage ("MoveBack");
	}
}
