/*
 * Screen fade over a full-screen overlay Image. FadeIn darkens the screen (alpha 0 to 1) and
 * leaves it dark, as before a scene load; FadeInFadeOut darkens it and clears it again, then
 * hides the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Fade : MonoBehaviour {

	public static Fade _instance;

	public Image overlay;
	public float fadeTime = 0.5f;

	void Awake () {
		_instance = this;
		if (overlay == null)
			overlay = GetComponent<Image> ();
	}

	public void FadeIn () {
		StopAllCoroutines ();
		StartCoroutine (FadeE (false));
	}

	public void FadeInFadeOut () {
		StopAllCoroutines ();
		StartCoroutine (FadeE (true));
	}

	IEnumerator FadeE (bool fadeOut) {
		overlay.gameObject.SetActive (true);
		overlay.enabled = true;
		yield return StartCoroutine (AlphaE (0f, 1f));
		if (fadeOut) {
			yield return StartCoroutine (AlphaE (1f, 0f));
			overlay.enabled = false;
			if (overlay.gameObject != gameObject)
				overlay.gameObject.SetActive (false);
		}
	}

	IEnumerator AlphaE (float from, float to) {
		float t = 0f;
		SetAlpha (from);
		while (t < fadeTime) {
			yield return null;
			t += Time.deltaTime;
			SetAlpha (Mathf.Lerp (from, to, t / fadeTime));
		}
		SetAlpha (to);
	}

	void SetAlpha (float alpha) {
		Color c = overlay.color;
		c.a = alpha;
		overlay.color = c;
	}
}
