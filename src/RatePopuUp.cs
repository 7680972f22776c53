/*
 * Slides a rate-the-app panel on and off the screen. Rate opens the store page and stores
 * RATE_CLICKED, while Later only dismisses the panel. Both run BackE, which bounces the panel up,
 * moves it down to y -1200 and then schedules it to come back.
 */
using UnityEngine;
using System.Collections;

public class RatePopuUp : MonoBehaviour {

	public GameObject parent;
	bool appear = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Rate()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.dentalgame");
		MyUtils.SetBool (MyConstants.RATE_CLICKED, true);


		StartCoroutine (BackE ());
	}

	public void Later()
	{
		
		StartCoroutine (BackE ());
	}

	IEnumerator RateE()
	{
		yield return new WaitForSeconds (1);
	}

	IEnumerator LaterE()
	{
		yield return new WaitForSeconds (1);
	}

	IEnumerator BackE()
	{
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (parent.gameObject, iTween.Hash (
					"position", new Vector3 (0, 100, 0),
					"time", 0.2f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				)); 
		yield return new WaitForSeconds (0.15f);
		iTween.MoveTo (parent.gameObject, iTween.Hash (
					"position", new Vector3 (0, -1200, 0),
					"time", 0.4f,
					"islocal", true,
					"easetype", iTween.EaseType.linear
				));  
		yield return new WaitForSeconds (0.5f);
		appear = true;
		StartCoroutine (AppearPopupE ());
	}

	IEnumerator AppearPopupE()
	{
		yield return new WaitForSeconds (1);
		// The return is skipped once RATE_CLICKED is stored. Otherwise it waits a random 100 to
		// 149 seconds, because Random.Range with ints excludes the max.
		if (!MyUtils.GetBool (MyConstants.RATE_CLICKED)) {
			while (appear) {

				int ran = Random.Range (100, 150);
				yield return new WaitForSeconds (ran);
				iTween.MoveTo (parent.gameObject, iTween.Hash (
							"position", new Vector3 (0, 400, 0),
							"time", 0.4f,
							"islocal", true,
							"easetype", iTween.EaseType.linear
						)); 
				yield return new WaitForSeconds (0.35f);
				iTween.MoveTo (parent.gameObject, iTween.Hash (
							"position", new Vector3 (0, 0, 0),
							"time", 0.15f,
							"islocal", true,
							"easetype", iTween.EaseType.linear
						));  
				// appear is cleared so the loop runs once per dismissal; the panel comes back only
				// after another BackE.
				appear = false;

			}
		}
	}
}
