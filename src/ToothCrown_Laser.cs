/*
 * Cuts the tooth top once the laser reaches LaserCollider. The laser parks on the collider and
 * flickers its beam while the Animator runs. It then returns, and toothTop moves up and off to the
 * left.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ToothCrown_Laser : MonoBehaviour {

	public Image laser_WithoutBeam;
	public Image laser_WithBeam;
	public GameObject toothTop;
	public Image markerLine;

	void Start () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.name == "LaserCollider") {
			other.enabled = false;
			tag = "Untagged";
			transform.SetParent (other.transform);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(95,60,0), "time", 0.2f, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("z", 57 , "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			other.transform.GetChild (0).gameObject.SetActive (false);
			StartCoroutine (LaserAnimation_E ());
		}
	}

	IEnumerator LaserAnimation_E(){
		// Each repeat, every 0.2 s, starts a coroutine that hides the beam for 0.1 s, which gives
		// the flicker. CancelInvoke below stops every pending invoke on this component.
		InvokeRepeating ("LaserBeamAnimation", 0.1f, 0.2f);
		yield return new WaitForSeconds (0.2f);
		// The Animator runs for 1.1 s only.
		GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (1.1f);
		CancelInvoke ();
		GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds (0.1f);
		SendMessage ("MoveBack");
		markerLine.CrossFadeAlpha (0, 0.5f, false);
		// toothTop first rises to local y 340, then 0.5 s later slides to x -800.
		iTween.MoveTo (toothTop, iTween.Hash ("y", 340, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (toothTop, iTween.Hash ("x", -800, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	void LaserBeamAnimation(){
		StartCoroutine (LaserBeamAnimation_E ());
	}

	IEnumerator LaserBeamAnimation_E(){
		yield return new WaitForSeconds (0.1f);
		laser_WithBeam.enabled = false;
		laser_WithoutBeam.enabled = true;
		yield return new WaitForSeconds (0.1f);
		laser_WithBeam.enabled = true;
		laser_WithoutBeam.enabled = false;
	}
}
