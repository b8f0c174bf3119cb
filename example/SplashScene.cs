/*
 * Scene 0, Splash: the main menu. The menu scenery (orbiting camera, spinning car, pointer glow,
 * fade-in), the MainMenu object with its music, and the menu's UI with every button tied to its
 * MainMenu handler.
 */
using UnityEngine;
using static Build;

public static class SplashScene
{
	/// <summary>
	/// Order matters only where a later step reads an earlier result: center must exist before the
	/// camera and car refer to it, and menu must exist before any Button call is given one of its
	/// handlers.
	/// </summary>
	public static void Build ()
	{
		GameObject center = Obj("menuCenter");
		Camera camera = MainCamera("Main Camera", 0, 2, -10);
		// The camera circles the same menuCenter object whose transform is passed when the car
		// model is built in the next step.
		Add<RotateCamera>(camera.gameObject).RotationCenter = center.transform;

		rotationHelper spin = Add<rotationHelper>(Model("menuCar", center.transform));
		spin.rotateY = true;
		spin.speedY = 30;
		Add<mouseFollowScript>(Model("pointerGlow"));

		GameObject fade = Obj("fader");
		GUITexture screen = Add<GUITexture>(fade);
		// The GUITexture gets a new 1×1 texture and a black color, and fader is then added to the
		// same object.
		screen.texture = new Texture2D(1, 1);
		screen.color = Color.black;
		Add<fader>(fade);

		GameObject menuObject = Obj("MainMenu");
		AudioSource music = Add<AudioSource>(menuObject);
		music.clip = Sound("menuMusic");
		music.loop = true;
		// MainMenu shares its object with the looping music source set up just above.
		MainMenu menu = Add<MainMenu>(menuObject);
		menu.buttonClick = Sound("click");

		Transform canvas = Screen("Canvas").transform;
		Transform menuPanel = Obj("menuPanel", canvas).transform;
		menu.menuPanel = menuPanel.gameObject;
		menu.scoreText = Label(menuPanel, "cash");
		// Each Button call is given a method of this one MainMenu instance, so every press here
		// and below goes to the menu built above.
		Button(menuPanel, "Play", menu.carSelection);
		Button(menuPanel, "cashStore", menu.cashStoreFtn);
		Button(menuPanel, "MoveSlider", menu.MoveSlider);

		Transform slider = Animated("menuslider", menuPanel).transform;
		menu.menuslider = slider.gameObject;
		Button(slider, "setting", menu.setting);
		Button(slider, "socialMedia", menu.socialMedia);
		Button(slider, "moreGames", menu.moreGames);
		Button(slider, "Share", menu.Share);

		Transform settings = Animated("settingSlider", slider).transform;
		menu.settingSlider = settings.gameObject;
		// The fields and names cross: soundOnbtn holds the button named soundOff, which calls
		// menu.soundOff, and soundOffbtn holds the soundOn button, built with a false last
		// argument; the music pair below follows the same pattern.
		menu.soundOnbtn = Button(settings, "soundOff", menu.soundOff);
		menu.soundOffbtn = Button(settings, "soundOn", menu.soundOn, false);
		menu.musicOnbtn = Button(settings, "musicOff", menu.musicOff);
		menu.musicOffbtn = Button(settings, "musicOn", menu.musicOn, false);
		Button(settings, "tapControl", menu.tapControl);
		Button(settings, "tiltControl", menu.tiltControl);

		Transform social = Obj("socialMediaParent", slider).transform;
		menu.socialMediaParent = social;
		Add<Animation>(Button(social, "facebook", menu.facebook));
		Add<Animation>(Button(social, "googleplus", menu.googleplus));
		Add<Animation>(Button(social, "twitter", menu.twitter));
		Add<Animation>(Button(social, "youtube", menu.youtube));

		// The quit, store and progress panels are the only ones built with a false last argument,
		// and each is kept in a MainMenu field.
		Transform quit = Obj("quitPanel", canvas, false).transform;
		menu.quitPanel = quit.gameObject;
		Label(quit, "question", "Do you want to quit?");
		Button(quit, "Yes", menu.yesquit);
		Button(quit, "No", menu.noquit);

		Transform store = Obj("cashStorePanel", canvas, false).transform;
		menu.cashStorePanel = store.gameObject;
		Button(store, "closeStore", menu.closeCashStoreFtn);

		Transform progress = Obj("progress_bar", canvas, false).transform;
		menu.progress_bar = progress.gameObject;
		menu.progressbar = Picture(progress, "bar", 0);
		// The percent label starts at 0%, matching the 0 given to the bar picture.
		menu.progress = Label(progress, "percent", "0%");
	}
}
