/*
 * Counts the finished puzzle pieces reported through PuzzleComplete. Once enough have arrived, it
 * fills a progress image, closes the popup and calls ActivateBar3 on the gameplay manager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PuzzleManager : MonoBehaviour {

	private SoundController _soundController;
	private GameplayMainManager _gameplayMainManager;
	public GameObject popUp;
	private int count;
	private Image imgOfFilled;
	public GameObject filledImageGO;
	private float imageFillAmount=0f;

	// Use this for initialization
	void Start () {

		_soundController = FindObjectOfType<SoundController> ();
		imgOfFilled = filledImageGO.GetComponent<Image> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();

	}

	// Update is called once per frame
	void Update () {
	}

	public void PuzzleComplete()
	{
		count++;
		// The eighth call is the first with count > 7, and it starts the finish sequence.
		if (count > 7) {
			StartCoroutine (PuzzleFinishedE ());
		}
	}


	IEnumerator PuzzleFinishedE()
	{
		yield return new WaitForSeconds (1f);
		// 100 steps of 0.01 raise fillAmount from 0 to about 1, taking at least one second.
		for (int i = 0; i < 100; i++) {
			imageFillAmount += 0.01f;
			imgOfFilled.fillAmount = imageFillAmount;
			yield return new WaitForSeconds (0.01f);
		}

		yield return new WaitForSeconds (1.5f);
		iTween.ScaleTo (popUp.gameObject, iTween.Hash (
					"scale", new Vector3 (1.2f, 1.2f, 1.2f),
					"time", 0.2f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		yield return new WaitForSeconds (0.15f);
		iTween.ScaleTo (popUp.gameObject, iTween.Hash (
					"scale", new Vector3 (0, 0, 0),
					"time", 0.4f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));
		yield return new WaitForSeconds (0.5f);
		_soundController.PlayGoodJobSound ();

		_gameplayMainManager.ActivateBar3 ();
		yield return new WaitForSeconds (0.2f);
		// Deactivating stops this object's coroutines, so it comes last, after ActivateBar3.
		this.gameObject.SetActive (false);

	}




}
