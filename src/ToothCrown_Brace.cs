/*
 * When the brace meets BraceCollider, it disables that collider and its first child, snaps onto it
 * and sends GameplayEnd to the manager.
 */
using UnityEngine;

public class ToothCrown_Brace : MonoBehaviour {

	void Start () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.name == "BraceCollider") {
			other.enabled = false;
			other.transform.GetChild (0).gameObject.SetActive (false);
			tag = "Untagged";
			transform.SetParent (other.transform);
			iTween.MoveTo (gameObject, iTween.Hash ("position", Vector3.zero, "time", 0.1f, "islocal", true));
			ToothCrown_Manager.instance.SendMessage ("GameplayEnd");
		}
	}
}
