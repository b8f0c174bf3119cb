/*
 * The main menu's jobs and the rules they rest on, through the commands a
 * player types in scene Splash.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Counts occurrences of part in the log. Splitting yields one more piece than matches, so "a x
	/// b x" split on "x" gives 3 pieces, which means 2 matches.
	/// </summary>
	int Count (string part) { return Log.Split(part).Length - 1; }

	/// <summary>
	/// The animation lines of the log, in the order they were played.
	/// </summary>
	string[] Animations () { return Log.Split('\n').Where(l => l.StartsWith("[animation]")).ToArray(); }

	[Fact]
	public void FirstStartShowsCashFillsInChoicesAndPlaysMusic ()
	{
		PlayerPrefs.SetInt("cashEarned", 1500);
		host.Start("Splash");
		Assert.Contains("cash \"$1500\"", Run("show"));
		// A first start writes defaults as strings: sound, music and tilt on, and tap off.
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
		Assert.Equal("True", PlayerPrefs.GetString("tiltControl"));
		Assert.Equal("False", PlayerPrefs.GetString("tapControl"));
		// Each toggle shows the button that switches away from the current state, so with sound
		// on, soundOff is visible.
		Assert.True(Active("soundOff") && Active("musicOff"));
		Assert.False(Active("soundOn") || Active("musicOn"));
		Assert.Contains("[sound] menuMusic on MainMenu", Log);
	}

	[Fact]
	public void StartKeepsSavedChoicesAndMatchesTheButtons ()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.SetString("tapControl", "True");
		host.Start("Splash");
		Assert.True(Active("soundOn") && Active("musicOn"));
		Assert.False(Active("soundOff") || Active("musicOff"));
		Assert.Equal("True", PlayerPrefs.GetString("tapControl"));
		// With tapControl already saved, tiltControl is never written. With music off, menuMusic
		// never starts.
		Assert.Equal(string.Empty, PlayerPrefs.GetString("tiltControl"));
		Assert.DoesNotContain("menuMusic", Log);
	}

	[Fact]
	public void SoundButtonsSwapSaveAndSilenceTheClicks ()
	{
		host.Start("Splash");
		Run("click soundOff", "click setting");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.True(Active("soundOn"));
		Assert.False(Active("soundOff"));
		// Muted, neither the soundOff press nor the setting press logs a click sound.
		Assert.Equal(0, Count("[sound] click"));
		Run("click soundOn", "click setting");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.True(Active("soundOff"));
		// Both the soundOn press and the following setting press play the click, so sound turns
		// back on before soundOn's own click.
		Assert.Equal(2, Count("[sound] click once on MainMenu"));
	}

	[Fact]
	public void MusicButtonsSwapStopStartAndSaveOnce ()
	{
		host.Start("Splash");
		AudioSource music = Find<AudioSource>("MainMenu");
		Run("click musicOff");
		// After one press the musicOff button hides. A second press reports it missing, and the
		// music is stopped only once.
		Assert.Equal("musicOff is not on the screen\n", Run("click musicOff"));
		Assert.False(music.isPlaying);
		Assert.Equal(1, Count("[sound stop] MainMenu"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Run("click musicOn");
		Assert.True(music.isPlaying);
		Assert.True(Active("musicOff"));
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
	}

	[Fact]
	public void SteeringButtonsSaveExactlyOneChoice ()
	{
		host.Start("Splash");
		// Exactly one of tapControl and tiltControl is "True" after either press.
		Run("click tapControl");
		Assert.Equal("True", PlayerPrefs.GetString("tapControl"));
		Assert.Equal("False", PlayerPrefs.GetString("tiltControl"));
		Run("click tiltControl");
		Assert.Equal("False", PlayerPrefs.GetString("tapControl"));
		Assert.Equal("True", PlayerPrefs.GetString("tiltControl"));
	}

	[Fact]
	public void SlidersGoForwardAndBackAndClosingResetsSettings ()
	{
		host.Start("Splash");
		// The sliders' back animation logs no setting animation, yet the next setting press plays
		// settingbtnup again. Closing the menu slider therefore resets the settings slider to
		// closed.
		Run("click MoveSlider", "click setting", "click MoveSlider", "click MoveSlider", "click setting", "click setting");
		Assert.Equal(new[] {
			"[animation] sliderfwdAnim on menuslider", "[animation] settingbtnup on settingSlider",
			"[animation] sliderbwdAnim on menuslider", "[animation] sliderfwdAnim on menuslider",
			"[animation] settingbtnup on settingSlider", "[animation] settingbtndown on settingSlider" }, Animations());
		Assert.Equal(new Vector3(180, -118, -48), Find<Transform>("settingSlider").position);
	}

	[Fact]
	public void SocialIconsFanOutInTurnFoldBackAndEscapePutsThemBack ()
	{
		host.Start("Splash");
		Run("click socialMedia", "wait 1.5", "click socialMedia", "wait 1");
		// Icons fan out facebook, googleplus, twitter, youtube in turn, and fold back in the
		// reverse order with the "b" animations.
		Assert.Equal(new[] {
			"[animation] socialmedia1 on facebook", "[animation] socialmedia3 on googleplus",
			"[animation] socialmedia2 on twitter", "[animation] socialmedia4 on youtube",
			"[animation] socialmedia4b on youtube", "[animation] socialmedia2b on twitter",
			"[animation] socialmedia3b on googleplus", "[animation] socialmedia1b on facebook" }, Animations());
		Run("click socialMedia", "wait 0.5", "key Escape", "wait 1", "key Escape");
		// Only two of the next fan-out animations start within half a second. Escape adds no
		// fold-back entries, stops googleplus, and leaves youtube at y -404.7808.
		Assert.Equal(10, Animations().Length);
		Assert.Equal("", Find<Animation>("googleplus").playing);
		Assert.Equal(-404.7808f, Find<Transform>("youtube").position.y, 3);
		Run("click socialMedia");
		// A new press restarts the fan-out from facebook.
		Assert.EndsWith("socialmedia1 on facebook", Animations().Last());
	}

	[Fact]
	public void LinksOpenTheirAddressesAndShareClicks ()
	{
		host.Start("Splash");
		Run("click facebook", "click googleplus", "click twitter", "click youtube", "click moreGames", "click Share");
		foreach (string site in new[] { "www.facebook.com/", "plus.google.com/", "twitter.com/", "www.youtube.com/", "itunes.apple.com/" })
			Assert.Contains("[url] https://" + site, Log);
		// Five link clicks each open an https address, and Share opens none. All six presses log a
		// click sound.
		Assert.Equal(5, Count("[url]"));
		Assert.Equal(6, Count("[sound] click once on MainMenu"));
	}

	[Fact]
	public void CashStoreOpensClosesAndEscapeClosesItBeforeQuitting ()
	{
		host.Start("Splash");
		Run("click cashStore");
		Assert.True(Active("cashStorePanel"));
		Run("click closeStore");
		Assert.False(Active("cashStorePanel"));
		// Escape closes an open store first; only the next Escape shows the quit panel.
		Run("click cashStore", "key Escape");
		Assert.False(Active("cashStorePanel"));
		Assert.False(Active("quitPanel"));
		Run("key Escape");
		Assert.True(Active("quitPanel"));
	}

	[Fact]
	public void EscapeShowsTheQuitDialogEscapeOrNoHideItYesQuits ()
	{
		host.Start("Splash");
		Run("key Escape");
		Assert.True(Active("quitPanel"));
		// The quit panel hides Play. Escape or No restores the menu, and Yes prints "quit" and
		// logs it.
		Assert.Equal("Play is not on the screen\n", Run("click Play"));
		Run("key Escape");
		Assert.True(Active("menuPanel"));
		Assert.False(Active("quitPanel"));
		Run("key Escape", "click No");
		Assert.True(Active("menuPanel"));
		Assert.Equal("quit\n", Run("key Escape", "click Yes"));
		Assert.Contains("[quit]", Log);
	}

	[Fact]
	public void PlayShowsProgressThenLoadsCarSelectionOnce ()
	{
		host.Start("Splash");
		Run("click socialMedia");
		string screen = Run("click Play", "show");
		Assert.Contains("bar fill 0.25", screen);
		Assert.Contains("percent \"25%\"", screen);
		// Play stops the social icons' animations.
		Assert.Equal("", Find<Animation>("facebook").playing);
		// A second Play press still sounds a click, but the scene loads only once.
		Run("click Play", "wait 1");
		Assert.Equal("CarSelection", Application.loadedLevelName);
		Assert.Equal(1, Count("[scene] CarSelection"));
		Assert.Equal(2, Count("[sound] click once on MainMenu"));
	}

	[Fact]
	public void SceneryFadesInOrbitsSpinsAndFollowsAHeldPointer ()
	{
		host.Start("Splash");
		GUITexture fade = Find<GUITexture>("fader");
		Transform camera = Camera.main.transform, car = Find<Transform>("menuCar"), glow = Find<Transform>("pointerGlow");
		Vector3 cameraBefore = camera.position;
		float spinBefore = car.eulerAngles.y;
		// The fader starts almost opaque across the screen's width. It is partly faded at 0.5
		// seconds and fully clear by 2 seconds.
		Assert.True(fade.color.a > 0.9f);
		Assert.Equal(Screen.width, fade.pixelInset.width);
		Run("wait 0.5");
		Assert.InRange(fade.color.a, 0.2f, 0.9f);
		Run("wait 1.5");
		Assert.True(fade.color == Color.clear);
		// Over two seconds the camera moves 1.5 to 2 units but keeps its distance from the origin
		// to three decimals, while the car turns about 60 degrees.
		Assert.InRange(Vector3.Distance(camera.position, cameraBefore), 1.5f, 2);
		Assert.Equal(cameraBefore.magnitude, camera.position.magnitude, 3);
		Assert.InRange(car.eulerAngles.y - spinBefore, 59, 61);
		Run("touch 640 360");
		// A held pointer puts the glow 12 units along the camera's forward direction. A second
		// after release it has moved away from there.
		Assert.Equal(camera.position + camera.forward * 12, glow.position);
		Run("untouch", "wait 1");
		Assert.NotEqual(camera.position + camera.forward * 12, glow.position);
	}
}
