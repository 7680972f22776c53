/*
 * Types a stored caption onto a popup that slides in, then slides the popup out. Start caches and
 * blanks the Text, PopupIn_E raises the flag that lets Update reveal the caption, and GetWords
 * starts PopupOut once the caption is complete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CareerDetailPopup : MonoBehaviour {

	public GameObject popup;
	bool textAnimBool;
	public float wordsPerSecond;

	float timeElapsed;
	public Text txtString;
	string strOfTxt;


	void Start () {
		strOfTxt = txtString.text;
		txtString.text = string.Empty;
		PopupIn ();
	}

	public void PopupIn () {
		StartCoroutine (PopupIn_E ());
	}

	IEnumerator PopupIn_E(){
		yield return new WaitForSeconds (0.5f);
		SoundController._instance.PlayPopupWooshSound ();
		iTween.MoveTo (popup, iTween.Hash ("x", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.2f);
		textAnimBool = true;
	}

	public void PopupOut(){
		StartCoroutine (PopupOut_E ());
	}

	IEnumerator PopupOut_E () {
		yield return new WaitForSeconds (1.0f);
		SoundController._instance.PlayPopupWooshSound ();
		iTween.MoveTo (popup, iTween.Hash ("x", 1000, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInBack));
		yield return new WaitForSeconds (0.2f);
		gameObject.SetActive (false);
	}

	void Update(){

		if (textAnimBool) {
			// update time:
			timeElapsed += Time.deltaTime * 8.0f;

			// update textfield:
			txtString.text = GetWords (strOfTxt, timeElapsed * wordsPerSecond);
		}

	}

	/// <summary>
	/// Counts characters, not words: k drops by one per index, and the text before the index where
	/// k first reaches zero is returned, so a count of 2.5 gives two characters. Reaching the last
	/// index clears the flag, so PopupOut starts only once; empty text never starts it.
	/// </summary>
	string GetWords ( string text, float wordCount ) {
		float k = wordCount;
		for (int i = 0; i < text.Length; i++) 
		{
		k--;

		if ( k <= 0.0f ) {
				return text.Substring( 0, i );
			}
			if(i == text.Length - 1)
			{
				textAnimBool = false;
				PopupOut ();
			}
		}
	return (text);
	}

}
