/*
 * Stands in for the Flurry analytics helper: logs the screen whose session starts and the
 * session end, and sends nothing.
 */
using UnityEngine;

public static class FlurryAnalyticsCheck {

	public static void StartFlurry (string screen) {
		Debug.Log ("Analytics: start " + screen);
	}

	public static void EndSessionFlurry () {
		Debug.Log ("Analytics: end session");
	}
}
