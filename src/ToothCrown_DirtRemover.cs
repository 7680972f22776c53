/*
 * Wipes dirt while overlapping: each stay callback cuts a dirt Image's alpha by 0.05, about 20
 * calls from opaque. A cleared patch is disabled and counted. At totalCollisions the remover stops
 * colliding and sends MoveBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToothCrown_DirtRemover : MonoBehaviour {

	Color dirtColor;
	Image dirtSprite;

	public int collisionNo;
	public int totalCollisions;

	void Start () {
	
	}
	
	void OnTriggerStay2D (Collider2D other) {
		if (other.name == "dirt") {
			dirtSprite = other.GetComponent<Image> ();
			dirtColor = dirtSprite.color;
			if (dirtColor.a <= 0) {
				other.enabled = false;
				other.transform.GetChild (0).gameObject.SetActive (false);
				collisionNo++;
				if (collisionNo == totalCollisions) {
					GetComponent<Collider2D> ().enabled = false;
					transform.parent.tag = "Untagged";
					gameObject.SendMessage ("MoveBack");
				}
			}
			else
			{
				dirtColor.a -= 0.05f;
				dirtSprite.color = dirtColor;
			}

		}
	}
}
