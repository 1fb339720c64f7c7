// Stand-in for Prime31's AdMob plug-in for Android, a plain one: there is no network here, so no
// advert is ever received or ready and its events are never raised.
using System;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid
{
	public static void init(string publisherId) { }

	public static void requestInterstital(string interstitialUnitId) { }

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { }

	public static void hideBanner(bool shouldHide) { }

	public static bool isInterstitalReady() { return false; }

	public static void displayInterstital() { }
}

public static class AdMobAndroidManager
{
#pragma warning disable 67
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;
#pragma warning restore 67
}
