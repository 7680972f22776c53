/*
 * Runs the tooth-crown sequence. tools[toolNo] slides in, and ToolOut slides it out and brings the
 * next tool 0.3 s later; toolNo must stay below tools.Length. GameplayEnd swaps the tooth sprite
 * and shows popup. It then finishes the game in career mode or moves on to the next tool.
 */
using UnityEngine;
using System.Collections;

public class ToothCrown_Manager : MonoBehaviour {
	public GameObject[] tools;
	public int toolNo;
	GameObject currTool;
	public GameObject popup;
	public GameplayMainManager _dentistManager;
	public static ToothCrown_Manager instance;

	void Awake(){
		// Set in Awake so the tool scripts can reach the manager through instance.
		instance = this;
	}
	// Use this for initialization
	void Start () {
		ToolIn ();
	}

	public void ToolIn(){
		currTool = tools [toolNo];
		iTween.MoveTo (currTool, iTween.Hash ("x", 0, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
	}

	public void ToolOut(){
		iTween.MoveTo (currTool, iTween.Hash ("x", 800, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		toolNo++;
		Invoke ("ToolIn", 0.3f);
	}

	IEnumerator GameplayEnd(){
		_dentistManager.ChangeToothSprite();
		yield return new WaitForSeconds (0.2f);
		iTween.MoveTo (popup, iTween.Hash ("y", 1300, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.6f);
		if(MyUtils.GetBool(MyConstants.CAREER_MODE))
		{
			_dentistManager.Invoke("GameFinished", 1f);
		}
		else{
			_dentistManager.NextTool ();
			yield return new WaitForSeconds (0.1f);
			_dentistManager.EnableGreenOxygen ();
		}
		popup.transform.parent.gameObject.SetActive (false);
	}
}
