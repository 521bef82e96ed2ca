// Stand-in for the MoPub ads plug-in, which is not rebuilt: each call only logs itself with its ad id.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds {
	public static string _bannerAdUnitId = "banner";
	public static string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public static string _interstitialOnExit = "interstitial-exit";
	public static string _interstitialOnSelectionId = "interstitial-selection";

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Debug.Log("MoPub initBanner " + adUnitId + " " + position); }
	public static void loadAd(string adUnitId) { Debug.Log("MoPub loadAd " + adUnitId); }
	public static void showBanner() { Debug.Log("MoPub showBanner " + _bannerAdUnitId); }
	public static void showAd(string adUnitId) { Debug.Log("MoPub showAd " + adUnitId); }
}
