/*
 * Stands in for the LoopMe ads SDK's interstitial: loading and showing only log.
 */
using UnityEngine;

namespace LoopMeSdk {

	public static class LoopMeInterstitial {

		public static void LoadAds () {
			Debug.Log ("LoopMe: load ads");
		}

		public static void ShowAds () {
			Debug.Log ("LoopMe: show ads");
		}
	}
}
