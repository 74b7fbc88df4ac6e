/*
 * Takes the game through Title and the menu into Main with chosen saved settings. It then checks
 * launching, the count, the cameras, the colour buttons and the end: the big firework, then the
 * fade back to Loading. Some tests change the screen or the language between ToMenu and FromMenu,
 * so only Main's build and start see the change.
 */
using System;
using UnityEngine;
using Xunit;

public class MainTests {
	static void ToMain (params (string, object)[] prefs) {
		TitleTests.ToMenu (prefs);
		FromMenu ();
	}

	static void FromMenu () {
		Program.Run ("TitleController go");
		// Expects Main to be loaded within 1.1 s, 66 frames, of go.
		Program.Run ("wait 1.1");
		Assert.Equal ("Main", Application.loadedLevelName);
	}

	static T Get<T> (string name) where T : Component {
		return GameObject.Find (name).GetComponent<T> ();
	}

	static void TapUntilTheCountEnds () {
		// 100 taps away from the buttons bring the default count of 100 down to 0.
		for (int i = 0; i < 100; i++) Program.Run ("tap 100 900");
		Assert.Equal ("0", Get<UILabel> ("CountLabel").text);
	}

	[Theory]
	[InlineData (720, 1280, 320, 65)]
	[InlineData (1600, 2560, 320, 55)]
	public void StartCountsTheGameShowsTheCountAndLiftsTheBottom (int width, int height, float dpi, int bottom) {
		// One game already counted should become 2, and fireworks setting 3 should show a count of
		// 300.
		TitleTests.ToMenu ((Define.prefKeyHowManyGames, 1), (Define.prefKeyNumberOfFireworks, 3));
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		FromMenu ();
		Assert.Equal ("300", Get<UILabel> ("CountLabel").text);
		Assert.Equal (2, PlayerPrefs.GetInt (Define.prefKeyHowManyGames));
		Assert.Equal (bottom, Get<UIWidget> ("Bottom").bottomAnchor.absolute);
	}

	[Theory]
	[InlineData (1, 1f)]
	[InlineData (2, 0f)]
	public void SoundSettingMutesOrUnmutes (int se, float volume) {
		// The volume starts at the opposite value, so the assertion shows that Main changed it:
		// setting 1 gives 1 and setting 2 gives 0.
		AudioListener.volume = 1 - volume;
		ToMain ((Define.prefKeySE, se));
		Assert.Equal (volume, AudioListener.volume);
	}

	[Theory]
	[InlineData (SystemLanguage.English, "Label_E", "Red")]
	[InlineData (SystemLanguage.Japanese, "Label_J", "赤")]
	public void LabelsAreInTheSystemLanguage (SystemLanguage language, string lastLabel, string firstColour) {
		TitleTests.ToMenu ();
		Application.systemLanguage = language;
		FromMenu ();
		Assert.Equal (lastLabel, Play.Shown ("Sprite"));
		Assert.Equal (firstColour, GameObject.Find ("Iroha0").transform.Find ("Label").GetComponent<UILabel> ().text);
	}

	[Fact]
	public void TapLaunchesTheSelectedFireworkThroughTheCurrentCamera () {
		ToMain ();
		// The screen centre, with Main Camera at (0, 100, -200), maps to x 0 and y 100 whatever
		// the depth, where Hanabi0 is expected.
		Program.Run ("tap 360 640");
		Assert.Equal (1, Get<ParticleSystem> ("Hanabi0").particleCount);
		Assert.Equal ((0f, 100f), (Get<Transform> ("Hanabi0").position.x, Get<Transform> ("Hanabi0").position.y));
		Assert.Equal ("99", Get<UILabel> ("CountLabel").text);
		Program.Run ("MainController changeCameraAngle");
		Assert.False (Get<Camera> ("Main Camera").enabled);
		Assert.True (Get<Camera> ("AntherCamera").enabled);
		Assert.Equal ("btn_minus", Get<UISprite> ("btnCamera").spriteName);
		Program.Run ("tap 360 640");
		Assert.Equal ((50f, 40f), (Get<Transform> ("Hanabi0").position.x, Get<Transform> ("Hanabi0").position.y));
		Program.Run ("MainController changeCameraAngle");
		Assert.True (Get<Camera> ("Main Camera").enabled);
		Assert.Equal ("btn_plus", Get<UISprite> ("btnCamera").spriteName);
	}

	[Theory]
	[InlineData (1, 1, "99")]
	[InlineData (2, 0, "100")]
	public void ColourButtonSelectsAndLaunchesWithTheSetting (int launchUsingButton, int particles, string count) {
		ToMain ((Define.prefKeyLaunchUsingButton, launchUsingButton));
		// With launch-by-button 1, the click alone fires one particle and lowers the count; with
		// 2, it only selects. The tap below fires in both cases.
		Program.Run ("Iroha2 btnClick");
		Assert.Equal ("uchiwa255", Get<UISprite> ("Iroha2").spriteName);
		Assert.Equal ("uchiwa255_off", Get<UISprite> ("Iroha0").spriteName);
		Assert.Equal (particles, Get<ParticleSystem> ("Hanabi2").particleCount);
		Assert.Equal (count, Get<UILabel> ("CountLabel").text);
		Program.Run ("tap 360 640");
		Assert.Equal (particles + 1, Get<ParticleSystem> ("Hanabi2").particleCount);
	}

	[Fact]
	public void AtZeroTheBigFireworkThenTheFadeBackToLoading () {
		ToMain ();
		TapUntilTheCountEnds ();
		// A tap at zero adds nothing: Hanabi0 keeps the 100 particles from the 100 counted taps.
		Program.Run ("tap 100 900");
		Assert.Equal (100, Get<ParticleSystem> ("Hanabi0").particleCount);
		Assert.Equal (-200, Get<Transform> ("Hanabi_Btns").localPosition.y);
		Assert.Equal (0, Get<Transform> ("LastBtns").localPosition.y);
		Program.Run ("MainController lastBtnClick");
		Assert.Equal (1, Get<ParticleSystem> ("LastHanabi").particleCount);
		Assert.Equal (-200, Get<Transform> ("LastBtns").localPosition.y);
		FadesAfterThenBackToLoading ("6.8");
	}

	[Fact]
	public void AtZeroWithoutTheBigFireworkTheFadeComesAfterFiveSeconds () {
		ToMain ((Define.prefKeyBigFirework, 2));
		TapUntilTheCountEnds ();
		Assert.Equal (-200, Get<Transform> ("LastBtns").localPosition.y);
		FadesAfterThenBackToLoading ("4.9");
	}

	static void FadesAfterThenBackToLoading (string before) {
		// FadeOut must still be missing after before seconds and present 0.2 s later; Find sees
		// only active objects, so this pins when it is activated.
		Program.Run ("wait " + before);
		Assert.Null (GameObject.Find ("FadeOut"));
		Program.Run ("wait 0.2");
		Assert.NotNull (GameObject.Find ("FadeOut"));
		Program.Run ("wait 1.6");
		Assert.Equal ("Loading", Application.loadedLevelName);
		Assert.Contains ("PostAnalyticsEvent(game, transition, backtitle)", AndroidPlugin.calls);
	}
}
