/*
 * Stands in for the Google Mobile Ads API types that the client interfaces in
 * src/GoogleMobileAds/Common name; declarations only, nothing uses them.
 */
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
	}

	public class AdSize {
	}

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class CustomNativeEventArgs : EventArgs {
	}
}
