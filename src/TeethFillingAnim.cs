/*
 * Runs one fixed sequence, started from Start, so it begins when the object first becomes active.
 * It fills its Image from 0 to full, then slides trayParent away and destroys it. Next it pops and
 * hides popupParent, removes the teeth hole and the inner view, and hands control back to the
 * hole-removing tool and to GameplayMainManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TeethFillingAnim : MonoBehaviour {

	private GameplayMainManager _gameplayMainManager;

	private Image imgOfFillingTeeth;

	private float fillAmountTeeth;

	public GameObject popupParent,transparent;

	public GameObject parentInnveViewTeeth;

	public GameObject trayParent;

	public GameObject teethHole;

	TeethHoleRemoveTool _teethHoleRemoveTool;
	public GameObject teethHoleRemoveToolGO;

	// Use this for initialization
	void Start () {
		imgOfFillingTeeth = GetComponent<Image> ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
		StartCoroutine (TeethFillingE ());
		// Assigned after StartCoroutine; this works because the coroutine first waits 1s before it
		// reaches the code that uses this field.
		_teethHoleRemoveTool = teethHoleRemoveToolGO.GetComponent<TeethHoleRemoveTool> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	IEnumerator TeethFillingE(){
		yield return new WaitForSeconds (1f);
		// 100 steps of 0.01 take fillAmount from 0 to about 1 in roughly a second or more, since
		// each wait lasts at least one frame.
		for (int i = 0; i < 100; i++) {
			fillAmountTeeth += 0.01f;
			imgOfFillingTeeth.fillAmount = fillAmountTeeth;
			yield return new WaitForSeconds (0.01f);
		}
		Debug.Log ("done");
		yield return new WaitForSeconds (1f);

		iTween.MoveTo(trayParent.gameObject,iTween.Hash("position",new Vector3(trayParent.transform.localPosition.x+70,trayParent.transform.localPosition.y,trayParent.transform.localPosition.z), "time",0.3f,"islocal",true));
		yield return new WaitForSeconds (0.3f);
		// x is read again after the +70 nudge, so the tray ends about 470 units left of where it
		// started.
		iTween.MoveTo(trayParent.gameObject,iTween.Hash("position",new Vector3(trayParent.transform.localPosition.x-540,trayParent.transform.localPosition.y,trayParent.transform.localPosition.z), "time",1.2f,"islocal",true));
		yield return new WaitForSeconds (1.4f);
		Destroy (trayParent.gameObject);
		_gameplayMainManager.EnableGreenOxygen ();
		iTween.ScaleTo (popupParent.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.25f);
		iTween.ScaleTo (popupParent.gameObject, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1f);
		transparent.SetActive (false);

		Destroy (teethHole.gameObject);
		_teethHoleRemoveTool.EnableTween ();
		_gameplayMainManager.TeethFilligComplete ();
		yield return new WaitForSeconds (0.2f);
		Destroy (parentInnveViewTeeth.gameObject);
	}


}
