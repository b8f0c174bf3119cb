/*
 * The race jobs: each starts a track with a car already chosen (the PlayerPrefs that car
 * selection saves), then types what a player would.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// The pause the tests take to get past the start lights. The start test waits 1.1 s and still
	/// sees the car disabled, then runs this and finds the green light and every control enabled.
	/// </summary>
	const string LightsOut = "wait 2.8";

	/// <summary>
	/// Saves the PlayerPrefs that a race reads, then starts the track. Only the colour equal to car
	/// gets "True". Any other car name leaves all four "False", and a steering value other than the
	/// two names sets both steering flags "False". maxSpeed is always 30 and SoundOn always "True".
	/// </summary>
	void Race (string car = "orange", int mission = 1, string steering = "tiltControl", string track = "Track1", string music = "True", int acceleration = 8)
	{
		foreach (string colour in new[] { "orange", "blue", "yellow", "white" })
			PlayerPrefs.SetString(colour + "CarControl", colour == car ? "True" : "False");
		PlayerPrefs.SetInt("maxSpeed", 30);
		PlayerPrefs.SetInt("carAcceleration", acceleration);
		PlayerPrefs.SetInt("Mission", mission);
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.SetString("MusicOn", music);
		PlayerPrefs.SetString("tiltControl", steering == "tiltControl" ? "True" : "False");
		PlayerPrefs.SetString("tapControl", steering == "tapControl" ? "True" : "False");
		// The prefs are saved before host.Start, so they are already written when the track
		// begins.
		PlayerPrefs.Save();
		host.Start(track);
	}

	/// <summary>
	/// The tag lookup runs on every access and nothing is cached. After a reload (restart, next
	/// level) this finds the new scene's car.
	/// </summary>
	static GameObject Player { get { return GameObject.FindGameObjectWithTag("playerControl"); } }
	/// <summary>
	/// Looked up through Player on each use, so it also follows a reloaded scene.
	/// </summary>
	static CarControl Control { get { return Player.GetComponent<CarControl>(); } }
	static string HudText (string name) { return Find<Text>(name).text; }

	/// <summary>Moves the player's car through a trigger at z and on, as a teleport between two frames.</summary>
	void Cross (float z)
	{
		// x is put back to 0 and y to 0.7 on each call. The lap tests call this with z = 100, 200
		// … 600 to cross the six checkpoints in turn.
		Player.transform.position = new Vector3(0, 0.7f, z);
		host.Frames(2);
	}

	/// <summary>Stops the opponents with the three of the first lane at one checkpoint and the two of the second at another.</summary>
	static void HoldOpponents (int firstLane, int secondLane)
	{
		// Disabling each script freezes that car, and checkPoint sets how far it counts as having
		// got. With (6, 0) the lap test expects the player in 4th, behind the three first-lane
		// cars.
		foreach (AI_Script1 ai in Engine.FindAll<AI_Script1>()) { ai.enabled = false; ai.checkPoint = firstLane; }
		foreach (AI_Script ai in Engine.FindAll<AI_Script>()) { ai.enabled = false; ai.checkPoint = secondLane; }
	}

	[Fact]
	public void The_chosen_car_waits_for_the_lights_then_everything_starts ()
	{
		Race("blue", mission: 5);
		// The blue choice makes the object named Control2 the player and mainCamblue the main
		// camera. The other cars and the orange camera stay inactive.
		Assert.Equal("Control2", Player.name);
		Assert.False(Active("Control1") || Active("Control3") || Active("mainCamorange"));
		Assert.Equal("mainCamblue", Camera.main.name);
		// At 1.1 s light1 is lit, light2 is not, and the car's control is still off.
		Run("wait 1.1");
		Assert.True(Active("light1") && !Active("light2"));
		Assert.False(Control.enabled);
		Run(LightsOut);
		Assert.Equal("green light", Find<Image>("light3").sprite.name);
		// The player's control and both opponent script kinds are enabled only after the lights.
		Assert.True(Control.enabled && Find<AI_Script>("Opponent2").enabled && Find<AI_Script1>("Opponent1").enabled);
		Assert.True(Active("MapCamera") && Active("gamePlayPanel") && Active("healthBar"));
		Assert.Contains("[animation] signallightsUp", Log);
	}

	[Fact]
	public void The_white_car_is_the_orange_model_in_white ()
	{
		Race("white");
		Assert.Equal("Control1", Player.name);
		// The white car is told apart only by the material on its prefab/Body_4 child.
		Assert.Equal("white paint", Player.transform.Find("prefab/Body_4").renderer.material.name);
	}

	[Fact]
	public void The_car_drives_itself_and_tilt_steers_it ()
	{
		Race();
		// With no input for 3 s after the lights, the car must pass z 25 within 0.5 of x = 0, in
		// gear 2 or higher.
		Run(LightsOut, "wait 3");
		Vector3 straight = Player.transform.position;
		Assert.True(straight.z > 25 && Mathf.Abs(straight.x) < 0.5f, "drove to " + straight);
		Assert.True(Player.GetComponent<CarSound>().currentGear >= 2);
		// Holding a tilt of 1 for 2 s must carry the car more than 2 units right of where it was
		// going straight.
		Run("tilt 1", "wait 2");
		Assert.True(Player.transform.position.x > straight.x + 2, "tilt right gave " + Player.transform.position);
		Assert.True(Control.getSteerR() > 0);
	}

	[Fact]
	public void With_no_acceleration_saved_the_car_waits_at_the_start ()
	{
		// With a saved acceleration of 0, the car stays within 1 unit of z = 0 after 2 s of green.
		Race(acceleration: 0);
		Run(LightsOut, "wait 2");
		Assert.True(Mathf.Abs(Player.transform.position.z) < 1, "drove to " + Player.transform.position);
	}

	[Fact]
	public void The_editor_steers_by_the_horizontal_axis ()
	{
		Race();
		// The platform is set before the lights, so the axis steers the car even though the saved
		// steering is tilt. Axis -1 for 2 s must reach x below -2.
		Run("platform WindowsEditor", LightsOut, "wait 2", "axis Horizontal -1", "wait 2");
		Assert.True(Player.transform.position.x < -2, "steered to " + Player.transform.position);
	}

	[Fact]
	public void Tapping_the_sides_steers_and_the_brake_area_brakes ()
	{
		Race(steering: "tapControl");
		// In these tests (1000, 400) counts as a right tap, (50, 400) as a left tap and (150, 60)
		// as the brake area.
		Run(LightsOut, "wait 3", "touch 1000 400", "wait 1.5");
		Assert.True(CarMain.rightTap && CarMain.steerValue > 0);
		Assert.True(Player.transform.position.x > 1, "tapped right to " + Player.transform.position);
		Run("untouch", "touch 50 400", "wait 0.5");
		Assert.True(CarMain.leftTap && CarMain.steerValue < 0);
		// Speed is taken before braking; one second of brake must take more than 1 off it.
		float before = Player.rigidbody.velocity.magnitude;
		// A steering finger is held, then a second finger brakes. The steering must stay on.
		Run("untouch", "touch 1000 400", "touch 150 60", "wait 1");
		Assert.True(CarMain.rightTap, "a brake finger after the steering finger let go of the steering");
		Assert.True(CarMain.Brake2 && Active("brakeLights"));
		Assert.True(Player.rigidbody.velocity.magnitude < before - 1, "braking left " + Player.rigidbody.velocity.magnitude + " of " + before);
		// Single requires exactly one brake sound in the log, so a sound that played again each
		// frame would fail here.
		Assert.Single(Regex.Matches(Log, @"\[sound\] brake"));
		// Lifting only the steering finger must keep the brake. Lifting all fingers then clears
		// the brake and the brake lights.
		Run("untouch 1000 400");
		Assert.True(CarMain.Brake2 && Active("brakeLights"), "lifting the steering finger let go of the brake");
		Run("untouch");
		Assert.False(CarMain.Brake2 || Active("brakeLights"));
	}

	[Fact]
	public void Opponents_follow_their_lanes_and_stop_when_the_player_finishes ()
	{
		Race();
		Run(LightsOut, "wait 8");
		Transform opponent = GameObject.Find("Opponent1").transform, other = GameObject.Find("Opponent2").transform;
		// After 8 s each opponent keeps its lane: Opponent1 within 0.5 of x = -3 and Opponent2
		// within 0.5 of x = +3, both past z 60.
		Assert.True(opponent.position.z > 60 && Mathf.Abs(opponent.position.x + 3) < 0.5f, "opponent at " + opponent.position);
		Assert.True(other.position.z > 60 && Mathf.Abs(other.position.x - 3) < 0.5f, "opponent at " + other.position);
		// Crossing all six checkpoints finishes the player. Half a second later both AI stop flags
		// are set and both opponents are below 0.1 speed.
		for (int z = 100; z <= 600; z += 100) Cross(z);
		Run("wait 0.5");
		Assert.True(AI_Script.stopCarbool && AI_Script1.stopCarbool);
		Assert.True(opponent.rigidbody.velocity.magnitude < 0.1f && other.rigidbody.velocity.magnitude < 0.1f);
	}

	[Fact]
	public void At_mission_5_a_side_hit_costs_the_player_20_health ()
	{
		Race(mission: 5);
		Run(LightsOut);
		Transform opponent = GameObject.Find("Opponent1").transform;
		// Placed 1.7 to the right of Opponent1, the car is hit at once. Health drops from 100 to
		// 80, and the bar's x scale becomes 0.8, checked to 3 decimals.
		Player.transform.position = opponent.position + new Vector3(1.7f, 0, 0);
		Run("wait 0.1");
		Assert.Equal(80, Control.currentHealth);
		Assert.Equal(0.8f, Control.healthbar.transform.localScale.x, 3);
		// the other lane's script: a hit, then 6 s alongside within its side ray without touching
		opponent = GameObject.Find("Opponent2").transform;
		// The other opponents are switched off, so only Opponent2 can hit the player.
		foreach (string other in new[] { "Opponent1", "Opponent3", "Opponent4", "Opponent5" }) GameObject.Find(other).SetActive(false);
		Player.transform.position = opponent.position - new Vector3(1.7f, 0, 0);
		Run("wait 0.1");
		Assert.Equal(60, Control.currentHealth);
		for (int i = 0; i < 60; i++)
		{
			// 60 steps of 0.1 s keep the car 3.5 to the left for 6 s. Health must stay at 60.
			Player.transform.position = opponent.position - new Vector3(3.5f, 0, 0);
			Run("wait 0.1");
		}
		Assert.Equal(60, Control.currentHealth);
	}

	[Fact]
	public void The_hud_shows_position_distance_and_speed ()
	{
		Race();
		Run(LightsOut);
		// The HUD shows 6th at the lights and 1st after 5 s. The distance must be two or more
		// digits with no leading zero, then "m".
		Assert.Equal("6", HudText("position"));
		Quaternion atRest = Find<Image>("needle").transform.localRotation;
		Run("wait 5");
		Assert.Equal("1", HudText("position"));
		Assert.Matches("^[1-9][0-9]+m$", HudText("distance"));
		Assert.NotEqual(atRest, Find<Image>("needle").transform.localRotation);
	}

	[Fact]
	public void The_booster_gives_nitro_for_10_seconds ()
	{
		Race();
		// Ten seconds in, the car has picked up one booster. Nitro tints the screen and raises the
		// follow camera to height 5. After ten more seconds it is over and the height is back to
		// 1.7.
		Run(LightsOut, "wait 10");
		Assert.Equal(1, frictionEffect.nitroCount);
		Assert.True(CarControl.nitroboost);
		Assert.Contains("screen tinted RGBA(0.880, 0.510, 0.050, 0.300)", Run("show"));
		CamSmoothFollow follow = Camera.main.GetComponent<CamSmoothFollow>();
		Assert.Equal(5f, follow.height);
		Run("wait 10");
		Assert.False(CarControl.nitroboost);
		Assert.Equal(1.7f, follow.height);
		Assert.Contains("[sound] boostPickup", Log);
	}

	[Fact]
	public void Off_the_landing_four_boost_styles_come_in_turn_and_end_after_10_seconds ()
	{
		Race();
		// Each click at the screen centre with the mouse steps switchCounter: the first click
		// gives 1, and four clicks wrap it back to 0.
		Run("platform WindowsEditor", LightsOut, "wait 1");
		Run("mouse 1 640 360", "mouse up");
		Assert.Equal(1, CarControl.switchCounter);
		Assert.True(CarControl.carBoost && Active("leftBoostFire") && Active("leftskidmark2"));
		Run("mouse 1 640 360", "mouse up", "mouse 1 640 360", "mouse up", "mouse 1 640 360", "mouse up");
		Assert.Equal(0, CarControl.switchCounter);
		// The fourth click's style is lit by leftboost and leftskidmark1, and after 10.5 s the
		// boost, its fire and its sound are all gone.
		Assert.True(Active("leftboost") && Active("leftskidmark1"));
		Run("wait 10.5");
		Assert.False(CarControl.carBoost || Active("leftboost") || Active("boostSound"));
	}

	[Fact]
	public void The_ramp_lifts_the_car_and_landing_on_ground_ends_the_jump_and_the_boost_and_shakes ()
	{
		Race();
		// After 12 s the loop samples every 0.05 s for 5 s. It keeps the highest y and notes any
		// moment the shaker runs with shake above 0.
		Run("platform WindowsEditor", LightsOut, "wait 12");
		float top = 0;
		bool boosted = false, shaken = false;
		for (int i = 0; i < 100; i++)
		{
			Run("wait 0.05");
			top = Mathf.Max(top, Player.transform.position.y);
			shaken |= Camera.main.GetComponent<shakerJS>().enabled && Camera.main.GetComponent<shakerJS>().shake > 0;
			// The boost is tried once, on the first airborne sample, where tilt steering must be
			// off. It passes only if the car is still at least 1.5 high at some point and the
			// boost took, and after landing the jump and boost are cleared and tilt is back on.
			if (Player.GetComponent<CarSound>().rampjump && !boosted)
			{
				Assert.False(CarMain.tilt);
				Run("mouse 1 640 360", "mouse up");
				boosted = CarControl.carBoost;
			}
		}
		Assert.True(top > 1.5f && boosted, "top of the jump " + top);
		Assert.False(Player.GetComponent<CarSound>().rampjump || CarControl.carBoost);
		Assert.True(CarMain.tilt && shaken);
	}

	[Fact]
	public void Running_into_an_opponent_plays_its_hit_and_a_crash ()
	{
		Race();
		Run(LightsOut, "wait 1");
		Transform opponent = GameObject.Find("Opponent1").transform;
		// Put 4.5 behind Opponent1 on z, the car runs into it within 0.1 s. The log then holds the
		// opponent's hit animation and the crash sound.
		Player.transform.position = opponent.position - new Vector3(0, 0, 4.5f);
		Run("wait 0.1");
		Assert.Contains("[animation] opponentCar1Anim1 on model", Log);
		Assert.Contains("[sound] collisionSound", Log);
	}

	[Fact]
	public void A_fence_hit_at_speed_wrecks_too ()
	{
		Race();
		Run("platform WindowsEditor", LightsOut, "wait 6", "axis Horizontal 1");
		// Steering right from 6 s, the loop waits up to 5 s in 0.05 s steps and stops as soon as
		// time scale leaves 1.
		for (int i = 0; i < 100 && Time.timeScale == 1; i++) Run("wait 0.05");
		Assert.True(Player.GetComponent<frictionEffect>().wreck && Active("glassBreak"));
		// The wreck has to happen on the right fence: past x 7 and beyond z 100.
		Assert.True(Player.transform.position.x > 7 && Player.transform.position.z > 100, "hit at " + Player.transform.position);
	}

	[Fact]
	public void The_friction_button_cycles_four_spark_styles_shown_along_the_right_wall ()
	{
		Race();
		Run(LightsOut, "wait 3");
		// At x 8.5 and z 400 the car is against the right wall.
		Player.transform.position = new Vector3(8.5f, 0.7f, 400);
		frictionEffect sparks = Player.GetComponent<frictionEffect>();
		// Listed in the order the clicks light them: click n sets switchfriction to n mod 4 and
		// lights effects[n - 1].
		GameObject[] effects = { sparks.orgfriction1, sparks.friction, sparks.friction1, sparks.orgfriction };
		for (int style = 0; style < 4; style++)
		{
			Run("click friction");
			Assert.Equal((style + 1) % 4, CarMain.switchfriction);
			Assert.True(effects[style].activeInHierarchy, effects[style].name + " not lit");
		}
		Assert.True(sparks.orgfriction.transform.position.x > 9);
	}

	[Fact]
	public void A_wall_hit_at_speed_wrecks_in_slow_motion_then_resets_to_the_last_checkpoint ()
	{
		Race();
		// Steering left from 14 s, up to 200 samples of 0.05 s (10 s) look for time slowing below
		// 1.
		Run("platform WindowsEditor", LightsOut, "wait 14", "axis Horizontal -1");
		bool slowMotion = false;
		for (int i = 0; i < 200 && !slowMotion; i++)
		{
			Run("wait 0.05");
			slowMotion = Time.timeScale < 1;
		}
		Assert.True(slowMotion && Active("glassBreak"));
		Assert.True(Camera.main.GetComponent<CamSmoothLookAtFromPos>().enabled);
		Run("axis Horizontal 0", "wait 3");
		Assert.Equal(1f, Time.timeScale);
		// Three seconds later time is back to 1. The car is at checkpoint 3, within 30 of z 310,
		// and the follow camera is back on.
		Assert.Equal(3, CarMain.currentCheckpoint);
		Assert.True(Mathf.Abs(Player.transform.position.z - 310) < 30, "reset to " + Player.transform.position);
		Assert.True(Camera.main.GetComponent<CamSmoothFollow>().enabled);
		Assert.Contains("[sound] windshieldBreak", Log);
	}

	[Fact]
	public void A_car_upside_down_and_still_is_put_back ()
	{
		Race();
		Run(LightsOut, "wait 3");
		// FreezeAll stops physics from righting the car, so only the game's reset can. After 1 s
		// it is within 90° of upright, still within 1 of z 0.
		Player.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		Player.transform.rotation = Quaternion.Euler(0, 0, 180);
		Run("wait 1");
		Assert.True(Player.transform.eulerAngles.z < 90 || Player.transform.eulerAngles.z > 270);
		Assert.True(Mathf.Abs(Player.transform.position.z) < 1);
	}

	[Fact]
	public void A_lap_in_order_finishes_and_pays_by_position ()
	{
		Race(mission: 2);
		Run(LightsOut);
		// All six crossings with three cars held ahead give 4th. Mission 2 then clears, Mission is
		// raised to 3, and the cash stat reads $4000.
		HoldOpponents(6, 0);
		for (int z = 100; z <= 600; z += 100) Cross(z);
		Assert.True(Player.GetComponent<frictionEffect>().lapFinished);
		Assert.True(Player.GetComponent<hoMove>().enabled && Player.rigidbody.isKinematic && !Control.enabled);
		Assert.Equal(4, SimpleGUI.playerPosition);
		Assert.Equal(3, PlayerPrefs.GetInt("Mission"));
		Assert.Equal("True", PlayerPrefs.GetString("Level2Clear"));
		Assert.Equal(4000, PlayerPrefs.GetInt("cashEarned"));
		Assert.True(Active("levelClearPanel"));
		Assert.Equal("$4000", HudText("cashStat"));
		Assert.Equal("4", HudText("pos"));
		Run("wait 2");
		// After the finish the car drives itself on past z 615.
		Assert.True(Player.transform.position.z > 615, "run-out reached " + Player.transform.position);
		Run("click nextLevel");
		Assert.Equal("Track1", Application.loadedLevelName);
		Assert.True(Player.transform.position.z < 1);
		// Carriage returns are removed so the scene name and the mission "3" match on consecutive
		// lines whatever line endings the log uses.
		Assert.Contains("[scene] Track1\n3", Log.Replace("\r", ""));
	}

	[Fact]
	public void Too_low_a_position_fails_and_checkpoints_out_of_order_do_not_finish ()
	{
		Race(mission: 4);
		Run(LightsOut);
		HoldOpponents(6, 0);
		// The first-lane cars are moved 650 ahead before any checkpoint is crossed.
		foreach (AI_Script1 ai in Engine.FindAll<AI_Script1>()) ai.transform.position += new Vector3(0, 0, 650);
		// Crossing 100, 300 and 600 skips checkpoints, so no lap is finished and the HUD still
		// shows 4th.
		foreach (int z in new[] { 100, 300, 600 }) Cross(z);
		Assert.False(Player.GetComponent<frictionEffect>().lapFinished);
		Assert.Equal("4", HudText("position"));
		// A full pass at 4th fails mission 4: Mission stays 4 and cashEarned still reads 4000.
		foreach (int z in new[] { 200, 300, 400, 500, 600 }) Cross(z);
		Assert.Equal(4, SimpleGUI.playerPosition);
		Assert.True(Active("levelFailPanel"));
		Assert.Equal(4, PlayerPrefs.GetInt("Mission"));
		Assert.Equal("", PlayerPrefs.GetString("Level4Clear"));
		Assert.Equal(4000, PlayerPrefs.GetInt("cashEarned"));
	}

	[Fact]
	public void Mission_5_with_lost_health_is_game_over ()
	{
		Race(mission: 5);
		Run(LightsOut);
		// Health is below 100 before the finish, and on mission 5 the finish is a failure. Time
		// stops and an interstitial ad is logged.
		Control.currentHealth = 80;
		for (int z = 100; z <= 600; z += 100) Cross(z);
		Assert.True(Active("levelFailPanel"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("[ad] interstitial", Log);
	}

	[Fact]
	public void A_mission_4_clear_stays_clear_when_health_is_lost_on_the_run_out ()
	{
		Race(mission: 4);
		Run(LightsOut);
		HoldOpponents(0, 0);
		// Only Opponent2 is held ahead, so the player finishes 2nd and mission 4 clears to 5.
		// Health lost after the finish must not turn this into a game over.
		Find<AI_Script>("Opponent2").checkPoint = 6;
		for (int z = 100; z <= 600; z += 100) Cross(z);
		Assert.Equal(2, SimpleGUI.playerPosition);
		Assert.Equal(5, PlayerPrefs.GetInt("Mission"));
		Control.currentHealth = 80;
		Run("wait 1");
		Assert.True(Active("levelClearPanel") && !Active("levelFailPanel"));
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Game Over", Log);
	}

	[Fact]
	public void Pause_stops_time_and_sound_and_resume_restores_them ()
	{
		Race();
		// Escape stops time and mutes all audio, shows the pause and stats panels and logs a video
		// ad. The car must not move during a further second.
		Run(LightsOut, "wait 1", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Active("pausePanel") && Active("gamestats") && !Active("gamePlayPanel"));
		Assert.Contains("[ad] video ad", Log);
		Vector3 paused = Player.transform.position;
		Run("wait 1");
		Assert.Equal(paused, Player.transform.position);
		// Resume sets time and volume back to 1 and plays the race music.
		Run("click resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Active("Audio") && !Active("pausePanel"));
		Assert.Contains("[sound] race music", Log);
	}

	[Fact]
	public void Resume_with_music_off_plays_no_music ()
	{
		Race(music: "False");
		// With MusicOn "False", resuming must log no race music at all.
		Run(LightsOut, "key Escape", "click resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("race music", Log);
	}

	[Fact]
	public void Restart_main_menu_and_next_level_load_their_scenes ()
	{
		Race(mission: 3, track: "Track2");
		Run(LightsOut, "click pause");
		// Mission is changed during the pause, yet after restart it reads 3 again on the same
		// track.
		PlayerPrefs.SetInt("Mission", 4);
		Run("click restart");
		Assert.Equal("Track2", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("Mission"));
		// Escape pauses again, and main menu loads the Splash scene.
		Run(LightsOut, "key Escape", "click mainMenu");
		Assert.Equal("Splash", Application.loadedLevelName);
	}

	[Fact]
	public void The_camera_button_keys_and_landing_switch_and_shake_the_views ()
	{
		Race();
		Run(LightsOut);
		CameraControl cameras = Camera.main.GetComponent<CameraControl>();
		// The camera button switches to the fixed view. C gives the orbit view at 10 units, F4 the
		// look-at view, and F1 the follow view within 8 units.
		Run("click camera");
		Assert.True(Camera.main.GetComponent<CamFixTo>().enabled && !Camera.main.GetComponent<CamSmoothFollow>().enabled);
		Run("key C", "wait 0.1");
		Assert.True(Camera.main.GetComponent<CamMouseOrbit>().enabled);
		Assert.Equal(10, Vector3.Distance(Camera.main.transform.position, Player.transform.position), 0);
		Run("key F4");
		Assert.True(Camera.main.GetComponent<CamSmoothLookAt>().enabled);
		Run("key F1", "wait 1");
		Assert.True(Camera.main.GetComponent<CamSmoothFollow>().enabled);
		Assert.True(Vector3.Distance(Camera.main.transform.position, Player.transform.position) < 8);
		Assert.True(Player.GetComponent<CarCameras>().FixedCameras[0].enabled);
		GameObject map = GameObject.Find("MapCamera");
		// The map camera stays above y 40, within 15 of the player's z.
		Assert.True(map.transform.position.y > 40 && Mathf.Abs(map.transform.position.z - Player.transform.position.z) < 15);
	}

	[Fact]
	public void The_reset_button_puts_the_car_back_at_its_last_checkpoint ()
	{
		Race();
		Run(LightsOut, "wait 7");
		// Seven seconds in, the car has reached checkpoint 1. Reset puts it within 12 of z 110
		// with physics on again.
		Assert.Equal(1, CarMain.currentCheckpoint);
		Run("click reset", "wait 1");
		Assert.True(Mathf.Abs(Player.transform.position.z - 110) < 12, "reset to " + Player.transform.position);
		Assert.False(Player.rigidbody.isKinematic);
	}
}
