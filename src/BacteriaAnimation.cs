/*
 * Flips the attached UI Image between two loaded bacteria sprites every 0.2 seconds from Start, so
 * one full cycle takes 0.4 seconds, until a pointer-down handler clears the loop flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BacteriaAnimation : MonoBehaviour
{

	Image imgOfObject;
	bool canAnim = true;
	Sprite sprite1;
	Sprite sprite2;
	// Use this for initialization
	void Start ()
	{
		imgOfObject = GetComponent<Image> ();
		sprite1 = Resources.Load <Sprite> ("Gameplay/ToungZoom/Bactaria4/4_1");
		sprite2 = Resources.Load <Sprite> ("Gameplay/ToungZoom/Bactaria4/4_2");
		StartCoroutine (BacteriaAnimE ());
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	IEnumerator BacteriaAnimE()
	{
		while (canAnim) {
			imgOfObject.sprite = sprite1;
			yield return new WaitForSeconds (0.2f);
			imgOfObject.sprite = sprite2;
			yield return new WaitForSeconds (0.2f);
		}
	}
	public void ObjectPointerDown()
	{
		// The loop checks this flag only once per cycle, so the image may still switch to the
		// second sprite once before the loop ends.
		canAnim = false;
	}
}
