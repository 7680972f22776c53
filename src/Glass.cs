/*
 * Handles a tap on one cup in the cup game. The cup holding the ball counts as the right answer;
 * any other is wrong. The result reaches MiniGame4Manager through SendMessage, and the tapped cup
 * lifts to local y 200 either way.
 */
using UnityEngine;

public class Glass : MonoBehaviour {

	public GameObject miniGame4Manager;
	private MiniGame4Manager _miniGame4Manager;

	// Use this for initialization
	void Start () {
		_miniGame4Manager = miniGame4Manager.GetComponent<MiniGame4Manager>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void ObjectPointerDown () {
		// GameStartE parents the ball under one cup, so only that cup has more than one child.
		// Clearing canCheck first makes only the first tap of a round count.
		if (this.gameObject.transform.childCount > 1 && _miniGame4Manager.canCheck) {
			_miniGame4Manager.canCheck = false;
			Debug.Log ("CORRECT ANSWER");
			miniGame4Manager.SendMessage ("RightChoice");
			iTween.MoveTo (this.gameObject, iTween.Hash("position", new Vector3 (this.gameObject.transform.localPosition.x, 200, 0), "time", 1,"islocal",true,"easetype",iTween.EaseType.linear));

		} else if (_miniGame4Manager.canCheck) {
			_miniGame4Manager.canCheck = false;
			Debug.Log ("WRONG ANSWER");
			miniGame4Manager.SendMessage ("WrongChoice");
			iTween.MoveTo (this.gameObject, iTween.Hash("position", new Vector3 (this.gameObject.transform.localPosition.x, 200, 0), "time", 1,"islocal",true,"easetype",iTween.EaseType.linear));
		}
	}
}
