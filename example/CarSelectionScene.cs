/*
 * Scene 1, CarSelection: the showroom with the four cars that drive in along a path with their
 * wheels spinning, the flares of cars 1 and 2, the three tracks the camera pans to, and the UI of
 * car, track and level selection with every button tied to its CarSelection handler.
 */
using UnityEngine;
using static Build;

/// <summary>
/// Builds every object of the car selection scene in one call; Host registers this Build for scene
/// index 1, so it runs when that scene is loaded.
/// </summary>
public static class CarSelectionScene
{
	public static void Build ()
	{
		// MainCamera adds an AudioSource before the Camera, so the returned camera's audio
		// component is there to take the menu music clip.
		MainCamera("Main Camera", 0, 1, -10).audio.clip = Sound("carSelectionMusic");
		GameObject selectionObject = Obj("CarSelection");
		Add<AudioSource>(selectionObject);
		CarSelection cs = Add<CarSelection>(selectionObject);
		cs.buttonClick = Sound("click");
		// Car number 1 matches the orange car, the only showcase car built active, and the
		// starting maxSpeed and acceleration labels, which repeat car1specs (30 and 8).
		cs.carNum = 1;

		Transform path = Obj("showroomPath").transform;
		// The three points are shared by all four showcase cars: each drive object starts at p0
		// (-8, 0, 3) and its hoMove is given the path p0, p1 (-3, 0, 1), p2 at the origin.
		Transform[] points = { Obj("p0", path, -8, 0, 3).transform, Obj("p1", path, -3, 0, 1).transform, Obj("p2", path).transform };
		cs.orangeCar = ShowCar("orangeCar", points, true);
		cs.blueCar = ShowCar("blueCar", points, false);
		cs.yellowCar = ShowCar("yellowCar", points, false);
		cs.whiteCar = ShowCar("whiteCar", points, false);
		// Only the orange and blue cars get a flares child, and both flare models start inactive.
		foreach (GameObject car in new[] { cs.orangeCar, cs.blueCar })
		{
			GameObject flareObject = Obj("flares", car.transform);
			Add<flares>(flareObject).flare = new[] { Model("flareLeft", flareObject.transform, false), Model("flareRight", flareObject.transform, false) };
		}
		Model("SkidSmoke");
		cs.tracks = new[] { Model("track1", null, false), Model("track2", null, false), Model("track3", null, false) };
		// The tracks sit 5.74 apart on x at z 5: track1 at x 0, track2 at 5.74 and track3 at
		// 11.48.
		for (int i = 0; i < 3; i++) cs.tracks[i].transform.position = new Vector3(i * 5.74f, 0, 5);

		// Screen adds a UiRoot, which makes Host.Show print this canvas and its active children.
		Transform canvas = Screen("Canvas").transform;
		Transform cars = Obj("carSelectionPanel", canvas).transform;
		cs.carSelectionPanel = cars.gameObject;
		cs.cash = Label(cars, "cash");
		Button(cars, "Car1", cs.MoveCar1);
		Button(cars, "Car2", cs.MoveCar2);
		Button(cars, "Car3", cs.MoveCar3);
		Button(cars, "Car4", cs.MoveCar4);
		cs.car1specs = Label(cars, "car1specs", "top speed 30, acceleration 8").gameObject;
		cs.car2specs = Label(cars, "car2specs", "top speed 40, acceleration 10").gameObject;
		cs.car3specs = Label(cars, "car3specs", "top speed 60, acceleration 8").gameObject;
		cs.car4specs = Label(cars, "car4specs", "top speed 50, acceleration 10").gameObject;
		cs.pricetag = Obj("pricetag", cars, false);
		cs.carPrice = Label(cs.pricetag.transform, "carPrice");
		cs.glowindicator = Picture(cars, "glowindicator").gameObject;
		cs.nextbtn = Button(cars, "next", cs.gotoTrackSelection);
		// The buy button starts inactive, so until a handler activates it, "click buy" prints that
		// it is not on the screen.
		cs.buyBtn = Button(cars, "buy", cs.buy, false);
		// Each panel has its own "back" button, and Host.FindButton takes the first active button
		// with the name, so which back a click reaches depends on which panels are active.
		Button(cars, "back", cs.back);
		cs.carShop = Obj("carShop", canvas);
		Button(cs.carShop.transform, "cashStore", cs.cashStoreFtn);

		// The track panel starts inactive, so none of its buttons can be clicked until a handler
		// shows it.
		Transform env = Obj("envPanel", canvas, false).transform;
		cs.envPanel = env.gameObject;
		cs.track1tex = Picture(env, "track1tex").gameObject;
		cs.track2tex = Picture(env, "track2tex").gameObject;
		cs.track3tex = Picture(env, "track3tex").gameObject;
		cs.next_trackbtn = Button(env, "NextTracks", cs.NextTracks);
		// Of the two track arrows, only NextTracks starts reachable.
		cs.previous_trackbtn = Button(env, "backTracks", cs.backTracks, false);
		Button(env, "Track1", cs.Track1);
		Button(env, "Track2", cs.Track2);
		Button(env, "Track3", cs.Track3);
		cs.maxSpeed = Label(env, "maxSpeed", "30");
		cs.acceleration = Label(env, "acceleration", "8");
		Button(env, "next", cs.gotoLevelSelection);
		Button(env, "back", cs.back);

		Transform levels = Obj("levelPanel", canvas, false).transform;
		cs.levelPanel = levels.gameObject;
		Button(levels, "Level1", cs.Level1);
		Button(levels, "Level2", cs.Level2);
		Button(levels, "Level3", cs.Level3);
		Button(levels, "Level4", cs.Level4);
		Button(levels, "Level5", cs.Level5);
		cs.level1objc = Animated("level1objc", levels);
		// Only level1objc starts active; the other four level objects and the pointer images are
		// held so the script can switch them.
		cs.level2objc = Animated("level2objc", levels, false);
		cs.level3objc = Animated("level3objc", levels, false);
		cs.level4objc = Animated("level4objc", levels, false);
		cs.level5objc = Animated("level5objc", levels, false);
		cs.level2Poitner = Picture(levels, "level2Pointer");
		cs.level3Poitner = Picture(levels, "level3Pointer");
		cs.level4Poitner = Picture(levels, "level4Pointer");
		cs.level5Poitner = Picture(levels, "level5Pointer");
		cs.startBtn = Button(levels, "StartGame", cs.StartGame);
		// StartLocked starts hidden.
		cs.disableStartbtn = Obj("StartLocked", levels, false);
		Button(levels, "back", cs.back);

		Transform poor = Obj("insufficientCashPanel", canvas, false).transform;
		cs.insufficientCashPanel = poor.gameObject;
		Label(poor, "message", "Not enough cash");
		Button(poor, "cancel", cs.CancelInsufficientPanel);
		// This "store" button and the carShop's "cashStore" button both call cashStoreFtn.
		Button(poor, "store", cs.cashStoreFtn);

		cs.cashStorePanel = Obj("cashStorePanel", canvas, false);
		Button(cs.cashStorePanel.transform, "closeStore", cs.closeCashStoreFtn);

		cs.progress_bar = Obj("progress_bar", canvas, false);
		// The progress bar starts hidden, with a fill of 0 and a "0%" label.
		cs.progressbar = Picture(cs.progress_bar.transform, "bar", 0);
		cs.progress = Label(cs.progress_bar.transform, "percent", "0%");
	}

	/// <summary>A showcase car with four spinning wheels, the child of the object that drives it in along the path.</summary>
	static GameObject ShowCar (string name, Transform[] path, bool active)
	{
		// The drive object is a root placed at p0's world position; the car is its child, so
		// whatever moves the drive object carries the car along the path.
		GameObject drive = Obj(name + "Drive");
		drive.transform.position = path[0].position;
		hoMove move = Add<hoMove>(drive);
		move.waypoints = path;
		move.speed = 6;
		GameObject car = Model(name, drive.transform, active);
		// The "showcase" tag makes Host.Cars list this car; because it has no rigidbody, Show
		// works out its speed from how far it moved in the last frame.
		car.tag = "showcase";
		Rotatewheels wheels = Add<Rotatewheels>(car);
		wheels.WheeLF = Model("WheelFL", car.transform);
		wheels.WheelFR = Model("WheelFR", car.transform);
		wheels.WheelRL = Model("WheelRL", car.transform);
		wheels.WheelRR = Model("WheelRR", car.transform);
		return car;
	}
}
