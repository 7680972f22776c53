/*
 * Alternates the Image between spriteOfHeartbeat1 and spriteOfHeartbeat2 every 0.2 s after a 0.1 s
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeartbeatAnimation : MonoBehaviour {

	Image imgOfHeartbeat;

	public Sprite spriteOfHeartbeat1,spriteOfHeartbeat2;

	// Use this for initialization
	void Start () {
		imgOfHeartbeat = GetComponent<Image> ();
		StartCoroutine (HeartbeatAnimationE ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator HeartbeatAnimationE(){
		yield return new WaitForSeconds (0.1f);
		// The loop has no exit of its own; it stops when the object is deactivated or destroyed.
		while (true) {
			imgOfHeartbeat.sprite = spriteOfHeartbeat1;
			yield return new WaitForSeconds (0.2f);
			imgOfHeartbeat.sprite = spriteOfHeartbeat2;
			yield return new WaitForSeconds (0.2f);
		}
	}
}
