/*
 * Drives the Loading scene from saved settings and typed commands, and checks when it moves on to
 * Title and when it asks the plugin for an interstitial. The game count and last-ad time are saved
 * before the first frame; the ad's answers arrive as messages to the Loading object.
 */
using UnityEngine;
using Xunit;

public class LoadingTests {
	[Fact]
	public void BeforeTheThirdGameGoesOnToTitleAfterASecond () {
		Play.Begin ((Define.prefKeyHowManyGames, 2));
		// 0.9 s is 54 frames, and the scene is still Loading; 0.2 s more makes about 1.1 s in all,
		// and Title is loaded.
		Assert.Contains ("star rot", Program.Run ("wait 0.9"));
		Assert.Equal ("Loading", Application.loadedLevelName);
		Program.Run ("wait 0.2");
		Assert.Equal ("Title", Application.loadedLevelName);
		Assert.DoesNotContain ("KickSplash()", AndroidPlugin.calls);
	}

	[Fact]
	public void ThirdGameAsksForTheAdAndWaitsEightSeconds () {
		Define.howManyCallAdmobInterstitial = 0;
		Play.Begin ((Define.prefKeyHowManyGames, 3));
		Assert.Contains ("KickSplash()", AndroidPlugin.calls);
		Assert.Equal (1, Define.howManyCallAdmobInterstitial);
		Assert.NotEqual ("", PlayerPrefs.GetString (Define.prefKeyLastInterstitialDate));
		Program.Run ("wait 1.5");
		Assert.Equal ("Loading", Application.loadedLevelName);
		Program.Run ("wait 7");
		Assert.Equal ("Title", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (30, false, 5)]
	[InlineData (100, true, 6)]
	[InlineData (4000, true, 1)]
	public void AdComesOnlyAfterTheIntervalAndResetsTheCounterAfterAnHour (int secondsAgo, bool ad, int counter) {
		// The count starts at five earlier ads. An ad 30 s ago gives no ad and leaves 5; 100 s
		// gives an ad and 6; 4000 s, past an hour, gives an ad and a count restarted at 1.
		Define.howManyCallAdmobInterstitial = 5;
		Play.Begin ((Define.prefKeyHowManyGames, 3), (Define.prefKeyLastInterstitialDate, Play.Ago (secondsAgo)));
		Assert.Equal (ad, AndroidPlugin.calls.Contains ("KickSplash()"));
		Assert.Equal (counter, Define.howManyCallAdmobInterstitial);
	}

	[Fact]
	public void LoadedAdHoldsTheScreenUntilClosed () {
		Play.Begin ((Define.prefKeyHowManyGames, 3));
		Program.Run ("Loading AdmobInterstitialLoaded");
		Program.Run ("wait 9");
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.StartsWith ("== Title", Program.Run ("Loading AdmobInterstitialClosed"));
	}

	[Fact]
	public void FailedAdGoesOnToTitle () {
		Play.Begin ((Define.prefKeyHowManyGames, 3));
		Program.Run ("Loading AdmobInterstitialFailed");
		Assert.Equal ("Title", Application.loadedLevelName);
	}
}
