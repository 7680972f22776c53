/*
 * Plays a looping sprite animation on a UI Image, from a coroutine started once in Start. Each
 * cycle plays frames 0 to 6, holds for a second, blinks using frames 7 to 9 one to three times,
 * and then steps back down to frame 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class CharacterAnimation : MonoBehaviour {

	public Sprite[] spriteCharacter;
	public Image imgOfThis;


	// Use this for initialization
	void Start () {
		StartCoroutine (AnimationE ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	IEnumerator AnimationE()
	{
		yield return new WaitForSeconds (0.1f);
		while (true) {
			for (int i = 0; i < 7; i++) {
				imgOfThis.sprite = spriteCharacter [i];
				yield return new WaitForSeconds (0.1f);
			}
			yield return new WaitForSeconds (1f);
			//blink
			for (int j = 0; j < Random.Range (1, 4); j++) {
				// A blink goes 7, 8, 9 and then 9, 8, 7 at 0.1 s per frame, so spriteCharacter
				// needs at least ten entries.
				for (int i = 7; i < 10; i++) {
					imgOfThis.sprite = spriteCharacter [i];
					yield return new WaitForSeconds (0.1f);
				}
				for (int i = 9; i > 6; i--) {
					imgOfThis.sprite = spriteCharacter [i];
					yield return new WaitForSeconds (0.1f);
				}
			}


			for (int i = 6; i > -1; i--) {
				imgOfThis.sprite = spriteCharacter [i];
				yield return new WaitForSeconds (0.1f);
			}
		}
	}





}
