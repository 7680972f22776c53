/*
 * Exposes ad, analytics, feedback, rating, in-app purchase and Google Play wrapper calls as public
 * methods and logs their callbacks. It acts as the IGSSInAppPurchases receiver for its own
 * purchase request and listens for rewarded-video completion while alive.
 */
using UnityEngine;

using ConsoliApiWrapper;
using ConsoliApiWrapper.Concrete;
using ConsoliApiWrapper.Debuging;

using gss;
using gss.classProperties;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases
{
	private bool purchaseSuccess;

	private void Start()
	{
		// A static event keeps a reference to this handler, so OnDestroy must remove it or
		// completions would reach a destroyed object.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;
	}

	private void OnDestroy()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
	}

	public void purchaseIAppItem()
	{
		// Passing this registers the component as the IGSSInAppPurchases callback target for this
		// product ID.
		GSSInAppPurchases.PurchaseItem("com.example.app.coin_pack1", this);
	}

	public void showBanner()
	{
		Debug.Log("Showing Banner.");
		ConsoliGSSUtills.showBanner();
	}
	public void hideBanner()
	{
		Debug.Log("Hiding Banner.");
		ConsoliGSSUtills.hideBanner();
	}
	public void showExitAd()
	{
		ConsoliGSSUtills.showExitAd();
        ConsoliGSSUtills.logScreen("showExitAd");
	}
	public void showRewardedVideo()
	{
        ConsoliGSSUtills.showRewardedVideo();
	}
	public void showPauseAd()
	{
		// The AdPopup value selects which placement's ad is shown; the three ad methods differ
		// only in it.
		ConsoliGSSUtills.showAd(AnalyticsManager.AdPopup.PAUSE_SCREEN);
	}
	public void showGamePlayAd()
	{
		ConsoliGSSUtills.showAd(AnalyticsManager.AdPopup.GAME_PLAY);
	}
	public void showMainMenu()
	{
		ConsoliGSSUtills.showAd(AnalyticsManager.AdPopup.MAIN_MENU);
	}
	public void logEvent()
	{
		ConsoliGSSUtills.logScreen("testScene");
	}

	public void sendFeedbackEmail()
	{
		ConsoliGSSUtills.sendFeedbackEmail();
	}
	public void rateApp()
	{
        ConsoliGSSUtills.openRateApp();
    }
	public void showAcievements()
	{
		GooglePlayCenterWrapper.showAcievements();
	}
	public void showLeaderboard()
	{
		GooglePlayCenterWrapper.showLeaderboard(string.Empty);
	}
	public void PurchaseSuccessful(string sku)
	{
		purchaseSuccess = true;
		Debug.Log("Purchase Success with SKU::" + sku);
	}
	public void PurchaseFailed(string sku)
	{
		Debug.Log("Purchase Cancelled with SKU::" + sku);
	}
    /// <summary>
    /// Only logs; no reward is granted here.
    /// </summary>
    public void onRewardedVideoAdCompleted()
    {
        Debug.Log("Rewarded Video Ad Shown...User shall be reawarded Here.");
    }

	public void signinSuccess()
	{
		Debug.Log("Google Game Center SIgned in Success Client.");
	}
	public void signinFail()
	{
		Debug.Log("Google Game Center SIgned in FAIL Client.");
	}
}
