using UnityEngine;
using System;

/// <summary>
/// Device and language checks, and the calls into the Android plugin (ads, analytics, rating, more apps).
/// </summary>
public class MyUtility {
	public static bool isJP () {
		return Application.systemLanguage == SystemLanguage.Japanese;
	}

	// 7 inches or more on the diagonal is a tablet
	public static bool IsTablet () {
		double inches = Math.Sqrt (Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
		return inches >= 7;
	}

	// Android density: 1 at 160 dpi
	public static float ScreenScale () {
		return Screen.dpi / 160;
	}

	// minutes between rating prompts
	public static int getPleaseRateInterval () {
		return 1440;
	}

	public static void PostAnalyticsEvent (string category, string action, string label) {
		AndroidPlugin.Call ("PostAnalyticsEvent", category, action, label);
	}

	// interstitial ad
	public static void KickSplash () {
		AndroidPlugin.Call ("KickSplash");
	}

	public static void KickPleaseDialog () {
		AndroidPlugin.Call ("KickPleaseDialog");
	}

	public static void KickMoreApps () {
		AndroidPlugin.Call ("KickMoreApps");
	}
}
