/*
 * Applies glue at GlueCollider. The tool is untagged and parked on the collider at a fixed local
 * offset and angle. GelAnimation then shows the pressed gel while the glue object scales up, and
 * sends MoveBack.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ToothCrown_Glue : MonoBehaviour {

	public Image gelUnpressed;
	public Image gelPressed;
	public GameObject glue;

	void Start () {
	
	}
		
	void OnTriggerEnter2D (Collider2D other) {
		if (other.name == "GlueCollider") {
			other.enabled = false;
			tag = "Untagged";
			transform.SetParent (other.transform);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3(10,95,0), "time", 0.1f, "islocal", true));
			iTween.RotateTo (gameObject, iTween.Hash ("z", -155 , "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
			other.transform.GetChild (0).gameObject.SetActive (false);
			StartCoroutine (GelAnimation ());
		}
	}

	IEnumerator GelAnimation(){
		// The 0.21 s wait lets the 0.2 s rotation finish before the press is shown.
		yield return new WaitForSeconds (0.21f);
		gelPressed.enabled = true;
		gelUnpressed.enabled = false;
		iTween.ScaleTo (glue, iTween.Hash ("scale", Vector3.one, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		// Matches the 0.4 s scale tween.
		yield return new WaitForSeconds (0.4f);
		gelPressed.enabled = false;
		gelUnpressed.enabled = true;
		yield return new WaitForSeconds (0.2f);
		SendMessage ("MoveBack");
	}
}
