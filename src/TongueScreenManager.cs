/*
 * Counts germs killed on the tongue screen. The count passes 3 on the fourth kill, which pops the
 * panel to 1.3 scale and shrinks it away. It then ends the game in career mode or moves to the
 * next tool otherwise, and hides the panel and background.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TongueScreenManager : MonoBehaviour
{

	SoundController _soundController;
	GameplayMainManager _gameplayMainManager;
	int count;
	Fade _fade;
	public GameObject bgTongue;
	public GameObject tongueScreenPanel;
	void Start ()
	{
		_soundController = FindObjectOfType<SoundController> ();
		_fade = FindObjectOfType<Fade>();
		_soundController.PlayPopupWooshSound ();
		_gameplayMainManager = FindObjectOfType<GameplayMainManager> ();
	}

	void Update ()
	{

	}
	public void KilledBacteria ()
	{
		count++;
		_soundController.PlayGermsKillingPuchukSound ();
		if (count>3) {
			StartCoroutine (TongueScreenEndE ());
		}
	}
	IEnumerator TongueScreenEndE ()
	{
		iTween.ScaleTo (tongueScreenPanel.gameObject, iTween.Hash ("scale", new Vector3 (1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.13f);
		iTween.ScaleTo (tongueScreenPanel.gameObject, iTween.Hash ("scale", new Vector3 (0f, 0f, 0f), "time", 0.7f, "islocal", true,"easetype",iTween.EaseType.linear));
		if(MyUtils.GetBool(MyConstants.CAREER_MODE))
		{
			// Invoke delays GameFinished by 1.2 seconds, which is after the panel has shrunk and
			// been hidden.
			_gameplayMainManager.Invoke("GameFinished",1.2f);
		}
		else
		{

			_gameplayMainManager.NextTool ();
		}
		yield return new WaitForSeconds (0.81f);
		tongueScreenPanel.SetActive (false);
		bgTongue.SetActive (false);
	}
}
