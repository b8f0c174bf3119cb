/*
 * The race (Track1-Track3): a straight road along +z with the cars on a start grid, a fence and
 * then (from z 200) a wall on its right and a wall on its left. Checkpoints 1-6 (6 is the finish)
 * and the opponents' two waypoint lanes cross it; a booster and a ramp with its Ground landing
 * stand on it. The SimpleGUI object is built first, so that its Awake shows the chosen car before
 * any car's CarMain looks for the player.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the race scene, used for all three track names; cars are placed at z 0 and the finish at
/// z 600.
/// </summary>
public static class RaceScene
{
	/// <summary>
	/// The height of each car root above the road top at y 0; cameras go 1.7 higher, at 2.33, and
	/// reset points 0.1 higher, at 0.73.
	/// </summary>
	const float RideHeight = 0.63f;
	/// <summary>
	/// Reset points lie at these z values; a wrong-direction zone sits 5 m before each reset point
	/// after the first (z 105, 205, 305, 405 and 505), just past checkpoints 1 to 5.
	/// </summary>
	static readonly float[] ResetZ = { 0, 110, 210, 310, 410, 510 };

	public static void Build ()
	{
		GameObject guiObject = Obj("GUI");
		SimpleGUI gui = guiObject.AddComponent<SimpleGUI>();

		// The road is 40 wide and 750 long around z 345, so it covers x -20 to 20 and z -30 to
		// 720, with its top at y 0.
		Solid("Road", 0, -0.5f, 345, 40, 1, 750, "Untagged", 0);
		// The fence covers z -30 to 200 and the right wall z 200 to 720, so the right side stays
		// closed along the whole road; the walls use layer 8.
		Solid("Fence", 10.5f, 1, 85, 1, 2, 230, "fence", 0);
		Solid("RightWall", 10.5f, 1.5f, 460, 1, 3, 520, "Terrain", 8);
		Solid("Wall", -10.5f, 1.5f, 345, 1, 3, 750, "Terrain", 8);
		GameObject ramp = Solid("Ramp", 0, -0.1f, 255, 3, 1, 10.2f, "Untagged", 0);
		// A negative angle about x raises the ramp's +z end: with half a length of 5.1, that end
		// is about 0.75 above the centre, and the ramp ends near z 260.
		ramp.transform.rotation = Quaternion.Euler(-8.5f, 0, 0);
		// The Ground landing covers z 262 to 298, starting about 2 m past the ramp's end.
		Solid("Landing", 0, -0.48f, 280, 8, 1, 36, "Ground", 0);
		// This trigger stands at z 248, just before the ramp's near end at about z 250.
		Zone("rampenter", 0, 1, 248, 3, 2, 1, "Untagged");
		Zone("Booster", 0, 1, 150, 4, 2, 2, "booster");
		// Each checkpoint spans the full 40 m width at z 100 times its number; checkpoint 6 is at
		// z 600.
		for (int i = 1; i <= 6; i++) Zone(i.ToString(), 0, 2, 100 * i, 40, 4, 2, "Checkpoints");
		for (int i = 1; i < ResetZ.Length; i++) Zone(i.ToString(), 0, 2, ResetZ[i] - 5, 40, 4, 1, "wrongdirection");
		// This trigger is at z 630, 30 m past the finish.
		Zone("stopAICars1", 0, 2, 630, 40, 4, 2, "Untagged");
		Transform[] resetPoints = new Transform[ResetZ.Length];
		for (int i = 0; i < ResetZ.Length; i++)
		{
			resetPoints[i] = Obj("reset" + i).transform;
			// The reset root itself stays at the origin; only its child "point" carries the z, so
			// code using these transforms has to read the child.
			Obj("point", resetPoints[i], 0, RideHeight + 0.1f, ResetZ[i]);
		}
		// The lanes run at x -3 and 3, the same x as the AI_Script1 and AI_Script opponents.
		Lane<WayPoint>("WayPoints", -3);
		Lane<WayPoint2>("WayPoints2", 3);

		// Opponents stand ahead of the player's z 0 in pairs at z 8, 16 and 24, with wheel force
		// rising in grid order from 2600 to 3400; odd-numbered ones use x -3 and AI_Script1.
		AI_Script1[] ai1 = { Opponent<AI_Script1>("Opponent1", -3, 8, 2600), Opponent<AI_Script1>("Opponent3", -3, 16, 3000), Opponent<AI_Script1>("Opponent5", -3, 24, 3400) };
		AI_Script[] ai = { Opponent<AI_Script>("Opponent2", 3, 8, 2800), Opponent<AI_Script>("Opponent4", 3, 16, 3200) };

		Transform bgMusic = Obj("Music").transform;
		bgMusic.gameObject.AddComponent<AudioSource>().clip = Sound("race music");
		// The map camera starts inactive and keeps 60 above and 1 behind whatever target its
		// scripts give it.
		GameObject mapCamera = Obj("MapCamera", null, false);
		mapCamera.AddComponent<Camera>();
		CamSmoothFollow map = mapCamera.AddComponent<CamSmoothFollow>();
		map.height = 60;
		map.distance = 1;

		// the HUD and its panels
		GameObject hud = Screen("Canvas");
		// Every HUD panel starts inactive and is shown by the GUI script.
		GameObject gamePlay = Obj("gamePlayPanel", hud.transform, false);
		Button(gamePlay.transform, "pause", gui.pause);
		Button(gamePlay.transform, "camera", gui.switchCameras);
		Button(gamePlay.transform, "reset", gui.ResetButton);
		// The lambda reads CarMain.instance when clicked, not when built, so it reaches whichever
		// car's CarMain holds that field at that moment.
		Button(gamePlay.transform, "friction", () => CarMain.instance.switchfrictioneffect());
		Text playerpos = Label(gamePlay.transform, "position");
		Text distance = Label(gamePlay.transform, "distance");
		GameObject needle = Picture(gamePlay.transform, "needle").gameObject;
		GameObject healthBg = Picture(gamePlay.transform, "healthBarbg").gameObject;
		GameObject healthFg = Picture(gamePlay.transform, "healthBar").gameObject;
		healthFg.SetActive(false);
		GameObject pausePanel = Obj("pausePanel", hud.transform, false);
		Button(pausePanel.transform, "resume", gui.resume);
		Button(pausePanel.transform, "restart", gui.Restart);
		Button(pausePanel.transform, "mainMenu", gui.MainMenu);
		GameObject clear = Obj("levelClearPanel", hud.transform, false);
		Button(clear.transform, "nextLevel", gui.LoadNextLevel);
		Button(clear.transform, "mainMenu", gui.MainMenu);
		GameObject fail = Obj("levelFailPanel", hud.transform, false);
		Button(fail.transform, "restart", gui.Restart);
		Button(fail.transform, "mainMenu", gui.MainMenu);
		GameObject stats = Obj("gamestats", hud.transform, false);
		GameObject posText = Obj("playerposText", hud.transform, false);
		Label(posText.transform, "pos");
		// The traffic lights and their three red images start hidden; the green sprite is held
		// apart for the GUI to swap in.
		GameObject lights = Animated("trafficLights", hud.transform, false);
		GameObject[] red = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			red[i] = Picture(lights.transform, "light" + (i + 1)).gameObject;
			red[i].GetComponent<Image>().sprite = new Sprite("red light");
			red[i].SetActive(false);
		}

		gui.bgMusic = bgMusic;
		gui.allCars = ai1;
		gui.allCars2 = ai;
		// The order here is Opponent1, 2, 4, 3 and 5, not the numbering.
		gui.carObjects = new[] { ai1[0].gameObject, ai[0].gameObject, ai[1].gameObject, ai1[1].gameObject, ai1[2].gameObject };
		gui.OpponentCars = new[] { ai[0].gameObject, ai[1].gameObject };
		gui.AIScript = ai;
		gui.OpponentCars2 = new[] { ai1[0].gameObject, ai1[1].gameObject, ai1[2].gameObject };
		gui.AIScript1 = ai1;
		gui.MapCamera = mapCamera;
		gui.whiteColor_Player = new Material("white paint");
		gui.gamePlayPanel = gamePlay;
		gui.pausePanel = pausePanel;
		gui.levelClearPanel = clear;
		gui.levelFailPanel = fail;
		gui.lapComplete = Obj("lapComplete", hud.transform, false);
		gui.gamestats = stats;
		gui.trafficLights = lights;
		gui.healthBarfg = healthFg;
		gui.healthBarbg = healthBg;
		gui.cashEffect = Model("cashEffect", null, false);
		gui.needleSprite = needle;
		gui.redLights = red;
		gui.greenLight = new Sprite("green light");
		gui.playerpos = playerpos;
		gui.distance = distance;
		gui.playerposStat = Label(stats.transform, "positionStat");
		gui.distanceStat = Label(stats.transform, "distanceStat");
		gui.NitroStat = Label(stats.transform, "nitroStat");
		gui.CashStat = Label(stats.transform, "cashStat");
		gui.playerposText = posText;

		// One hurdles object is shared by all three player cars' frictionEffect.
		GameObject hurdles = Model("hurdles");
		string[] cars = { "Control1", "Control2", "Control3" };
		string[] cams = { "mainCamorange", "mainCamblue", "mainCamyellow" };
		GameObject[] controls = new GameObject[3];
		GameObject[] cameras = new GameObject[3];
		// All three player cars are built at the same spot, each with its own main camera at (0,
		// 2.33, -5).
		for (int i = 0; i < 3; i++)
		{
			Camera cam = MainCamera(cams[i], 0, RideHeight + 1.7f, -5);
			cameras[i] = cam.gameObject;
			controls[i] = PlayerCar(cars[i], cam, gui, healthFg, hurdles, resetPoints);
		}
		gui.control1 = controls[0];
		gui.control2 = controls[1];
		gui.control3 = controls[2];
		gui.mainCamorange = cameras[0];
		gui.mainCamblue = cameras[1];
		gui.mainCamyellow = cameras[2];
		// This path exists only because Parts row 0, used for Control1, creates Body_4 under
		// prefab.
		gui.player_bodyColorWhite = controls[0].transform.Find("prefab/Body_4").gameObject;
	}

	static GameObject Solid (string name, float x, float y, float z, float w, float h, float d, string tag, int layer)
	{
		GameObject go = Obj(name, null, x, y, z);
		go.tag = tag;
		go.layer = layer;
		// The collider is centred on the object, so each size is the full extent around the
		// position given.
		go.AddComponent<BoxCollider>().size = new Vector3(w, h, d);
		return go;
	}

	static GameObject Zone (string name, float x, float y, float z, float w, float h, float d, string tag)
	{
		GameObject go = Solid(name, x, y, z, w, h, d, tag, 0);
		go.GetComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>One waypoint lane every 10 m from z 30 (ahead of the grid), named Waypoint1 on, each a trigger across its lane.</summary>
	static void Lane<T> (string name, float x) where T : WayPointChain<T>, new()
	{
		Transform lane = Obj(name).transform;
		T previous = null;
		for (int i = 1; i <= 68; i++)
		{
			GameObject point = Obj("Waypoint" + i, lane, x, 1, 20 + 10 * i);
			BoxCollider box = point.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(8, 4, 2);
			T wayPoint = point.AddComponent<T>();
			if (previous != null) previous.next = wayPoint;
			previous = wayPoint;
		}
	}

	static WheelCollider Wheel (Transform car, string name, float x, float z)
	{
		// The hub sits 0.1 under the car root, at 0.53 above the road, so a radius of 0.4 leaves
		// 0.13 m, within the 0.2 m suspension travel.
		WheelCollider wheel = Obj(name, car, x, -0.1f, z).AddComponent<WheelCollider>();
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.2f;
		return wheel;
	}

	static T Opponent<T> (string name, float x, float z, float force) where T : MonoBehaviour, new()
	{
		GameObject car = Obj(name, null, x, RideHeight, z);
		car.tag = "Opponent";
		car.layer = 9;
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.mass = 1000;
		// Freezing every axis keeps the body from moving under physics until a script changes the
		// constraints.
		body.constraints = RigidbodyConstraints.FreezeAll;
		BoxCollider box = car.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.2f, 0);
		box.size = new Vector3(1.8f, 0.8f, 4.2f);
		Animated("model", car.transform);
		// The side colliders are thin slabs at ±0.95, just outside the main box's half width of
		// 0.9.
		Obj("sidecollider_left", car.transform, -0.95f, 0.2f, 0).AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.6f, 3.8f);
		Obj("sidecollider_right", car.transform, 0.95f, 0.2f, 0).AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.6f, 3.8f);
		Transform[] wheels = { Wheel(car.transform, "FL", -0.8f, 1.3f).transform, Wheel(car.transform, "FR", 0.8f, 1.3f).transform,
			Wheel(car.transform, "RL", -0.8f, -1.3f).transform, Wheel(car.transform, "RR", 0.8f, -1.3f).transform };
		T script = car.AddComponent<T>();
		// The script is added disabled and does nothing until other code enables it.
		script.enabled = false;
		// Only AI_Script and AI_Script1 get wheels and force; any other type is returned with
		// neither.
		if (script is AI_Script a)
		{
			a.frontLeftWheel = wheels[0]; a.frontRightWheel = wheels[1]; a.backLeftWheel = wheels[2]; a.backRightWheel = wheels[3];
			a.wheelForce = force;
		}
		else if (script is AI_Script1 b)
		{
			b.frontLeftWheel = wheels[0]; b.frontRightWheel = wheels[1]; b.backLeftWheel = wheels[2]; b.backRightWheel = wheels[3];
			b.wheelForce = force;
		}
		return script;
	}

	/// <summary>The parts of each model that the flash after a reset blinks (under prefab unless a path says otherwise).</summary>
	static readonly string[][] Parts =
	{
		new[] { "Body_4", "Glass_4", "Matte_4", "Taillights_4", "Car_04_Interior", "wheel_FL/0", "Wheel_FR/0", "SportCoupe_SteeringWheel/0", "Wheel_RL/0", "Wheel_RR/0" },
		new[] { "/Car_22_Interior/Car_22_Interior_D", "Body_22", "break_L", "break_R", "Glass_22", "Glass_light", "Matte_22", "Taillights_22", "front_Lwheel/0", "front_Rwheel/0", "GameObject/0", "back_Rwheel/0", "back_Lwheel/0" },
		new[] { "Body_23", "break_L", "break_R", "Glass_23", "Glass_light", "Matte_23", "Taillights_23", "Car_23_Interior/0", "wheelbackL/0", "wheelbackR/0", "wheelfrontL/0", "wheelfrontR/0", "steeringwheel/0" },
	};

	static GameObject PlayerCar (string name, Camera cam, SimpleGUI gui, GameObject healthBar, GameObject hurdles, Transform[] resetPoints)
	{
		GameObject car = Obj(name, null, 0, RideHeight, 0);
		car.tag = "playerControl";
		Transform t = car.transform;
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.mass = 1000;
		body.constraints = RigidbodyConstraints.FreezeAll;
		car.AddComponent<AudioSource>();
		// The collider and the Player tag sit on this child on layer 10, while the root carries
		// playerControl, the tag Host.Cars looks for.
		GameObject player = Obj("Player", t);
		player.tag = "Player";
		player.layer = 10;
		BoxCollider box = player.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.2f, 0);
		box.size = new Vector3(1.8f, 0.8f, 4.2f);
		Transform prefab = Obj("prefab", t).transform;
		// The last character picks the row: "Control2" gives '2' - '1' = 1, the second row, so the
		// name must end in 1, 2 or 3.
		foreach (string part in Parts[name[name.Length - 1] - '1'])
		{
			// A leading slash roots a part at the car instead of prefab; inner names are found or
			// made once and reused, and a final "0" becomes a model named "mesh", so "wheel_FL/0"
			// builds prefab/wheel_FL/mesh.
			string[] path = part.TrimStart('/').Split('/');
			Transform parent = part.StartsWith("/") ? t : prefab;
			for (int i = 0; i < path.Length - 1; i++)
				parent = parent.Find(path[i]) ?? Obj(path[i], parent).transform;
			Model(path[path.Length - 1] == "0" ? "mesh" : path[path.Length - 1], parent);
		}
		// frictionEffect later finds this child by the name "Audio", so the name has to stay.
		Obj("Audio", t, false).AddComponent<AudioSource>().clip = Sound("engine");
		Obj("CenterOfMass", t, 0, -0.2f, 0);
		GameObject driverView = Obj("DriverView", t, -0.35f, 0.6f, 0.2f);

		// The wheel order FL, FR, RL, RR is kept by index for the CarWheel components, the control
		// and the anti-roll bars.
		WheelCollider[] colliders = { Wheel(t, "WheelFL", -0.8f, 1.3f), Wheel(t, "WheelFR", 0.8f, 1.3f), Wheel(t, "WheelRL", -0.8f, -1.3f), Wheel(t, "WheelRR", 0.8f, -1.3f) };
		CarWheel[] wheels = new CarWheel[4];
		for (int i = 0; i < 4; i++) wheels[i] = colliders[i].gameObject.AddComponent<CarWheel>();

		CarControl control = car.AddComponent<CarControl>();
		control.enabled = false;
		control.WheelFL = wheels[0]; control.WheelFR = wheels[1]; control.WheelRL = wheels[2]; control.WheelRR = wheels[3];
		control.AntiRollFront = AntiRoll(car, colliders[0], colliders[1]);
		control.AntiRollRear = AntiRoll(car, colliders[2], colliders[3]);
		control.ForwardWheelFriction = new CarFrictionCurve();
		// Forward friction keeps CarFrictionCurve's own values, and only sideways friction is set.
		control.SidewaysWheelFriction = new CarFrictionCurve { peakSlip = 2, peakForce = 3000, maxSlip = 5, maxForce = 3000 };
		control.CenterOfMass = t.Find("CenterOfMass");
		control.readUserInput = true;
		control.tractionV3 = true;
		// Each name must match a public field of CarControl, since GetField looks it up by that
		// text; only Shadow is built active.
		foreach (string effect in new[] { "leftskidmark1", "rightskidmark1", "leftskidmark2", "rightskidmark2", "leftboost", "rightboost", "boostSound",
			"leftBoostFire", "rightBoostFire", "left_BoostFire", "right_BoostFire", "left_Boost", "right_Boost", "Shadow" })
			typeof(CarControl).GetField(effect).SetValue(control, Model(effect, t, effect == "Shadow"));
		control.darkcolor = new Texture2D(1, 1);
		control.lightcolor = new Texture2D(1, 1);
		control.healthbar = healthBar;

		frictionEffect friction = car.AddComponent<frictionEffect>();
		foreach (string clip in new[] { "collisionSound", "roadcolSound", "boostPickup", "windshieldBreak" })
			typeof(frictionEffect).GetField(clip).SetValue(friction, Sound(clip));
		// These effects are root objects built inactive, not children of the car.
		foreach (string effect in new[] { "friction", "friction1", "friction2", "explosion", "orgfriction", "orgfriction1", "orgfriction2", "glassBreak", "fireworkEffect" })
			typeof(frictionEffect).GetField(effect).SetValue(friction, Model(effect, null, false));
		friction.carcontrolScript = control;
		friction.Simplegui_Script = gui;
		friction.hurdles = hurdles;
		friction.carAudio = t.Find("Audio").gameObject;
		car.AddComponent<CarSound>();
		hoMove runOut = car.AddComponent<hoMove>();
		runOut.enabled = false;
		// The run-out points lie past the finish at z 620, 660 and 700; each player car gets its
		// own three root objects.
		runOut.waypoints = new[] { Obj("runout1", null, 0, RideHeight, 620).transform, Obj("runout2", null, 0, RideHeight, 660).transform, Obj("runout3", null, 0, RideHeight, 700).transform };

		CarCameras fixedCams = car.AddComponent<CarCameras>();
		fixedCams.showFixedCams = true;
		// The hood and rear cameras are children of the car, so they move with it.
		fixedCams.FixedCameras = new[] { Obj("HoodCamera", t, 0, 0.9f, 1).AddComponent<Camera>(), Obj("RearCamera", t, 0, 1.2f, -4).AddComponent<Camera>() };
		fixedCams.CameraLookAtPoint = t;
		fixedCams.DriverFront = driverView.transform;
		driverView.AddComponent<CamFreeView>();

		// the car's own main camera and its views
		GameObject camObject = cam.gameObject;
		CamSmoothFollow follow = camObject.AddComponent<CamSmoothFollow>();
		CamFixTo driver = camObject.AddComponent<CamFixTo>();
		driver.Pos = driverView.transform;
		CamMouseOrbit orbit = camObject.AddComponent<CamMouseOrbit>();
		orbit.target = t;
		CamSmoothLookAt lookAt = camObject.AddComponent<CamSmoothLookAt>();
		lookAt.target = t;
		CamSmoothLookAtFromPos wreck = camObject.AddComponent<CamSmoothLookAtFromPos>();
		wreck.pos = t;
		wreck.target = t;
		SmoothFollowCSharp finish = camObject.AddComponent<SmoothFollowCSharp>();
		MonoBehaviour[] views = { follow, driver, orbit, lookAt, wreck, finish };
		// Only the follow view, index 0, starts enabled; CameraControl gets the views in this
		// order.
		for (int i = 1; i < views.Length; i++) views[i].enabled = false;
		shakerJS shaker = camObject.AddComponent<shakerJS>();
		shaker.camera = cam;
		shaker.shake = 0;
		CameraControl camControl = camObject.AddComponent<CameraControl>();
		camControl.views = views;
		control.camScript = camControl;
		friction.Camcontrol_script = camControl;

		GameObject mainObject = Obj("Main", t);
		CarMain main = mainObject.AddComponent<CarMain>();
		foreach (string smoke in new[] { "smoke", "smoke2", "smoke3" })
		{
			GameObject emitter = Obj(smoke, t);
			emitter.AddComponent<ParticleEmitter>();
			// Each emitter lands in the CarMain field with the same name, set through reflection.
			typeof(CarMain).GetField(smoke).SetValue(main, emitter);
		}
		main.brakeLights = Model("brakeLights", t, false);
		main.Cars = control;
		main.MainCamera = camControl;
		main.camcontrol = camControl;
		main.Cam = camObject;
		main.brakeSound = Sound("brake");
		// These are the reset roots at the origin, whose children carry the z positions.
		main.checkPointArray = resetPoints;
		main.guiEnabled = true;
		friction.carmain_Script = main;
		return car;
	}

	static CarAntiRollBar AntiRoll (GameObject car, WheelCollider left, WheelCollider right)
	{
		// Each call adds another CarAntiRollBar to the car root, so the car ends up with one for
		// each axle.
		CarAntiRollBar bar = car.AddComponent<CarAntiRollBar>();
		bar.WheelL = left;
		bar.WheelR = right;
		return bar;
	}
}
