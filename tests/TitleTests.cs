/*
 * Tests for the title and menu scenes: each starts play with seeded prefs, drives it with
 * Program.Run commands, then checks the loaded scene name, the calls recorded in
 * AndroidPlugin.calls and the saved PlayerPrefs. ToTitle and ToMenu are shared setups that most
 * tests call first, so the later tests start from a loaded Title or Menu scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests {
	/// <summary>
	/// Each pair is a pref key and its value, handed to Play.Begin before play starts.
	/// </summary>
	public static void ToTitle (params (string, object)[] prefs) {
		Play.Begin (prefs);
		Program.Run ("wait 8.2"); // past the ad's time-out from the third game on
		Assert.Equal ("Title", Application.loadedLevelName);
	}

	public static void ToMenu (params (string, object)[] prefs) {
		// The Title assertion in ToTitle must pass first; "go" from the title then leads to the
		// Menu scene.
		ToTitle (prefs);
		Program.Run ("TitleController go");
	}

	[Theory]
	[InlineData (SystemLanguage.English, "EN", "JA")]
	[InlineData (SystemLanguage.Japanese, "JA", "EN")]
	public void TitleShowsTheSystemLanguagesUIAndTurnsTheCircle (SystemLanguage language, string shown, string hidden) {
		Play.Begin ();
		Application.systemLanguage = language;
		Assert.Contains ("circle rot", Program.Run ("wait 1.2"));
		Assert.NotNull (GameObject.Find (shown));
		Assert.Null (GameObject.Find (hidden));
	}

	[Theory]
	[InlineData (1, null, 0, false)]
	[InlineData (2, null, 0, true)]
	[InlineData (3, "1", 0, false)]
	[InlineData (3, "1441", 0, true)]
	[InlineData (3, null, 0, true)]
	[InlineData (3, "unreadable", 0, true)]
	[InlineData (2, null, 1, false)]
	public void RatingPromptOnTheSecondGameThenOnceADayUntilNever (int games, string minutesAgo, int never, bool prompt) {
		double minutes;
		// "1441" parses and becomes Play.Ago(86460), a day and a minute ago; null and "unreadable"
		// fail TryParse and are stored unchanged.
		string last = double.TryParse (minutesAgo, out minutes) ? Play.Ago (minutes * 60) : minutesAgo;
		ToTitle ((Define.prefKeyHowManyGames, games), (Define.prefKeyPleaseNever, never), (Define.prefKeyLastPleaseDate, last));
		Assert.Equal (prompt, AndroidPlugin.calls.Contains ("KickPleaseDialog()"));
		if (prompt) {
			// The saved date must parse with Define.dateFormat and be within five seconds of
			// UtcNow, so the prompt stamps the current time.
			DateTime saved = DateTime.ParseExact (PlayerPrefs.GetString (Define.prefKeyLastPleaseDate), Define.dateFormat, null);
			Assert.True ((DateTime.UtcNow - saved).TotalSeconds < 5);
		}
	}

	[Theory]
	[InlineData ("PleaseNow", 1)]
	[InlineData ("PleaseNever", 1)]
	[InlineData ("PleaseRater", 0)]
	public void RatingAnswersSetNeverButLaterDoesNot (string answer, int never) {
		ToTitle ();
		Program.Run ("PleaseListener " + answer);
		Assert.Equal (never, PlayerPrefs.GetInt (Define.prefKeyPleaseNever, 0));
	}

	[Fact]
	public void MoreAppsPostsTheEventAndAsksForTheWall () {
		ToTitle ();
		Program.Run ("TitleController moreApps");
		Assert.Equal (new[] { "PostAnalyticsEvent(game, transition, moreapps)", "KickMoreApps()" }, AndroidPlugin.calls);
	}

	[Fact]
	public void MenuShowsTheSavedSettingsAndBackQuits () {
		ToMenu ((Define.prefKeyNumberOfFireworks, 3), (Define.prefKeyLaunchUsingButton, 2), (Define.prefKeySE, 2));
		Assert.Equal ("Menu", Application.loadedLevelName);
		// Btn1 to Btn4 show the four settings; the unset big-firework pref shows Value1.
		Assert.Equal (new[] { "Value3", "Value2", "Value1", "Value2" }, new[] { 1, 2, 3, 4 }.Select (i => Play.Shown ("Btn" + i)));
		Program.Run ("back");
		Assert.True (Player.quit);
	}

	[Theory]
	[InlineData (1, Define.prefKeyNumberOfFireworks, 3)]
	[InlineData (2, Define.prefKeyLaunchUsingButton, 2)]
	[InlineData (3, Define.prefKeyBigFirework, 2)]
	[InlineData (4, Define.prefKeySE, 2)]
	public void MenuButtonsCycleTheirSettingAndSaveIt (int btn, string key, int values) {
		ToMenu ();
		for (int turn = 1; turn <= values; turn++) {
			Program.Run ("TitleController menuBtn" + btn);
			// With values 3, turns 1, 2, 3 expect 2, 3, 1, so the last press wraps back to the
			// first value.
			Assert.Equal (turn % values + 1, PlayerPrefs.GetInt (key, 0));
			Assert.Equal ("Value" + (turn % values + 1), Play.Shown ("Btn" + btn));
		}
	}

	[Fact]
	public void GoInMenuFadesThenLoadsMain () {
		ToMenu ();
		Assert.Contains ("FadeOut", Program.Run ("TitleController go"));
		// The scene must still be Menu after 0.5 seconds but Main after 1.1.
		Program.Run ("wait 0.5");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Program.Run ("wait 0.6");
		Assert.Equal ("Main", Application.loadedLevelName);
		Assert.Contains ("PostAnalyticsEvent(game, transition, start)", AndroidPlugin.calls);
	}
}
