/*
 * On reaching CrownCollider, swaps that collider's two children, advances the manager's tool
 * index, brings the next tool in and hides itself.
 */
using UnityEngine;

public class ToothCrown_Crown : MonoBehaviour {

	void Start () {

	}

	void OnTriggerEnter2D (Collider2D other) {
		if (other.name == "CrownCollider") {
			other.enabled = false;
			other.transform.GetChild (0).gameObject.SetActive (true);
			other.transform.GetChild (1).gameObject.SetActive (false);
			ToothCrown_Manager.instance.toolNo++;
			ToothCrown_Manager.instance.ToolIn ();
			gameObject.SetActive (false);
		}
	}
}
