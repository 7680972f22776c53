/*
 * Stands in for the Chartboost ads SDK: no interstitial is ever cached, so hasInterstitial is
 * always false; caching and showing only log what was asked.
 */
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {

		public static readonly CBLocation Default = new CBLocation ("Default");

		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public static class Chartboost {

		public static void cacheInterstitial (CBLocation location) {
			Debug.Log ("Chartboost: cache interstitial " + location);
		}

		public static bool hasInterstitial (CBLocation location) {
			return false;
		}

		public static void showInterstitial (CBLocation location) {
			Debug.Log ("Chartboost: show interstitial " + location);
		}
	}
}
