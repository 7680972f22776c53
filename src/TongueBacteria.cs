/*
 * Kills one tongue germ on the first tap. The idle animation stops, the squashed sprite appears,
 * and the germ grows to three times its size and fades out. After the manager counts the kill, the
 * object is destroyed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TongueBacteria : MonoBehaviour
{
	TongueScreenManager _tongueScreenManager;
	Image imgOfObject;
	public Sprite spriteOfPuchukBacteria;
	Animator anim;
	bool canDestroy;
	void Start ()
	{
		_tongueScreenManager = FindObjectOfType<TongueScreenManager>();
		imgOfObject = GetComponent<Image> ();
		anim = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void ObjectPointerDown ()
	{
		// canDestroy guards the sequence, so later taps do nothing.
		if (!canDestroy) {
			canDestroy = true;
			StartCoroutine (PuchukAnimE ());
		}
	}

	IEnumerator PuchukAnimE ()
	{
		anim.enabled = false;
		transform.localScale = new Vector3 (1, 1, 1);
		imgOfObject.enabled = true;
		// Hides the first child while the tapped germ shows on its own image.
		transform.GetChild(0).gameObject.SetActive (false);
		yield return new WaitForSeconds (0.3f);
		imgOfObject.sprite = spriteOfPuchukBacteria;
		iTween.ScaleTo (this.gameObject, iTween.Hash ("scale", new Vector3 (3, 3, 3), "time", 0.5f, "islocal", true));
		yield return new WaitForSeconds (0.6f);
		imgOfObject.CrossFadeAlpha (0, 1, true);
		_tongueScreenManager.KilledBacteria ();
		yield return new WaitForSeconds (1f);
		Destroy (this.gameObject);
	}
}
