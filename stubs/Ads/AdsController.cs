/*
 * Stands in for the game's ad controller (banner, interstitial and video ads): each call only
 * logs which ad was asked for.
 */
using UnityEngine;

public class AdsController : MonoBehaviour {

	public static AdsController _instance;

	void Awake () {
		_instance = this;
	}

	public void SHOW_ADMOB_INTERSTITIAL () { Debug.Log ("Ad: SHOW_ADMOB_INTERSTITIAL"); }
	public void SHOW_UNITY () { Debug.Log ("Ad: SHOW_UNITY"); }
	public void SHOW_BANNER () { Debug.Log ("Ad: SHOW_BANNER"); }
	public void MAIN_MENU () { Debug.Log ("Ad: MAIN_MENU"); }
	public void LOADING_1 () { Debug.Log ("Ad: LOADING_1"); }
	public void LOADING_2 () { Debug.Log ("Ad: LOADING_2"); }
	public void ON_PAUSE () { Debug.Log ("Ad: ON_PAUSE"); }
	public void ON_EXIT () { Debug.Log ("Ad: ON_EXIT"); }
}
