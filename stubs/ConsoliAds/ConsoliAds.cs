/*
 * Stands in for the ConsoliAds ads, billing and sign-in SDK that exampleScript calls: every
 * call only logs what was asked; a purchase is never paid, so it answers PurchaseFailed.
 * The namespaces are those that exampleScript's using lines name.
 */
using System;
using UnityEngine;

namespace ConsoliDLL {

	// Holds the namespace that a using line names; nothing in it is called.
	internal static class NamespacePlaceholder {
	}
}

namespace ConsoliApiWrapper {

	public static class ConsoliAds {

		// Raised when a rewarded video was watched to the end; no video is ever shown here.
		public static event Action onRewardedVideoAdCompletedEvent;
	}

	public static class AnalyticsManager {

		public enum AdPopup { MAIN_MENU, GAME_PLAY, PAUSE_SCREEN }
	}

	public static class ConsoliGSSUtills {

		public static void showBanner () { Debug.Log ("ConsoliAds: show banner"); }
		public static void hideBanner () { Debug.Log ("ConsoliAds: hide banner"); }
		public static void showExitAd () { Debug.Log ("ConsoliAds: show exit ad"); }
		public static void showRewardedVideo () { Debug.Log ("ConsoliAds: show rewarded video"); }
		public static void showAd (AnalyticsManager.AdPopup popup) { Debug.Log ("ConsoliAds: show ad " + popup); }
		public static void logScreen (string screen) { Debug.Log ("ConsoliAds: log screen " + screen); }
		public static void sendFeedbackEmail () { Debug.Log ("ConsoliAds: send feedback email"); }
		public static void openRateApp () { Debug.Log ("ConsoliAds: open rate app"); }
	}
}

namespace ConsoliApiWrapper.Concrete {

	public static class GooglePlayCenterWrapper {

		public static void showAcievements () { Debug.Log ("Play games: show achievements"); }
		public static void showLeaderboard (string id) { Debug.Log ("Play games: show leaderboard " + id); }
	}
}

namespace ConsoliApiWrapper.Debuging {

	// Holds the namespace that a using line names; nothing in it is called.
	internal static class NamespacePlaceholder {
	}
}

namespace gss {

	public static class GSSInAppPurchases {

		public static void PurchaseItem (string sku, IGSSInAppPurchases listener) {
			Debug.Log ("Billing: purchase " + sku);
			listener.PurchaseFailed (sku);
		}
	}
}

namespace gss.classProperties {

	// Holds the namespace that a using line names; nothing in it is called.
	internal static class NamespacePlaceholder {
	}
}
