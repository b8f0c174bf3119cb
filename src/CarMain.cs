/*
 * Turns player input into driving commands for a CarControl and runs the brake, smoke, sound and
 * respawn effects around it. Input arrives through different routes: the Horizontal axis in the
 * Windows editor, device tilt, or touch regions on a device. Update turns tap flags into a
 * steering ramp, and OnGUI in the editor maps the brake flags to pedal values. The static
 * SendInput then reads those values to choose a gear and the motor and brake inputs. Everything is
 * shared through static fields, so Start must have run (setting instance, the emitters and the
 * touch rectangles) before SendInput touches the screen or starts smoke. Reset chains timed
 * Invokes to place the player back on a checkpoint.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable()]
public class CarMain : MonoBehaviour
{
	/// <summary>
	/// Pedal amount for reverse or braking. The code shown only ever sets it to 0 or 1, always
	/// opposite to forwardValue.
	/// </summary>
	[NonSerialized()]
	public static int reverseValue;
	/// <summary>
	/// Raised when a brake touch begins. OnGUI plays the brake clip and clears it, so the sound
	/// plays once per raise.
	/// </summary>
	[NonSerialized()]
	public static bool brakesoundonce;
	[NonSerialized()]
	public static Vector3 lp;
	[NonSerialized()]
	public static Vector3 fp;
	/// <summary>
	/// Steering value shared by Update (tap ramp) and SendInput (axis or tilt). SendInput copies it
	/// into Car.steerInput.
	/// </summary>
	[NonSerialized()]
	public static float steerValue;
	/// <summary>
	/// Throttle amount. It starts at 1 so the car drives forward unless a brake path swaps it to 0.
	/// </summary>
	[NonSerialized()]
	public static float forwardValue = 1f;
	[NonSerialized()]
	public static float swipeValue;
	/// <summary>
	/// Set in Start. The static SendInput needs it to start the smoke coroutines by name.
	/// </summary>
	[NonSerialized()]
	public static CarMain instance;
	/// <summary>
	/// Guard so each brake press starts its smoke coroutine only once. Every brake release sets it
	/// back to true.
	/// </summary>
	[NonSerialized()]
	public static bool smokeOnce;
	/// <summary>
	/// Held-touch flags for tap steering. SendInput sets them from leftRect and rightRect, and
	/// Update reads them.
	/// </summary>
	[NonSerialized()]
	public static bool leftTap;
	[NonSerialized()]
	public static bool rightTap;
	/// <summary>
	/// Low-speed threshold. In the reverseRequiresStop path it is compared with squared speeds, so
	/// 0.2 means about 0.447 units per second. In the other path it is compared with raw forward
	/// velocity.
	/// </summary>
	[NonSerialized()]
	private static float GEARSPEEDMIN = 0.2f;
	[NonSerialized()]
	private static ParticleEmitter smokeEmitter;
	[NonSerialized()]
	private static ParticleEmitter smoke2Emitter;
	[NonSerialized()]
	private static ParticleEmitter smoke3Emitter;
	/// <summary>
	/// Cycles 0, 1, 2, 3 and back to 0 via switchfrictioneffect.
	/// </summary>
	[NonSerialized()]
	public static int switchfriction;
	/// <summary>
	/// Index into checkPointArray that Reset respawns at. changepos also reads the next index.
	/// </summary>
	[NonSerialized()]
	public static int currentCheckpoint;
	[NonSerialized()]
	public static int currentLap;
	[NonSerialized()]
	public static bool tilt;
	/// <summary>
	/// When true, SendInput skips the whole touch loop, but steering from tilt is still applied.
	/// </summary>
	[NonSerialized()]
	public static bool stopControls;
	[NonSerialized()]
	public static bool applyingBrake;
	[NonSerialized()]
	public static bool Brake2;
	/// <summary>
	/// fingerId of the touch that started Brake2. When that finger ends, all brake state and
	/// emitters are cleared, whichever region the finger ends in.
	/// </summary>
	[NonSerialized()]
	private static int brakeFinger;
	/// <summary>
	/// Screen-pixel rectangles built in Start. Touch positions have their origin at the
	/// bottom-left, so the y values count up from the bottom edge. Both brake rects take their
	/// height from Screen.width, which keeps them the same shape on any aspect ratio.
	/// </summary>
	[NonSerialized()]
	public static Rect brakeRect;
	[NonSerialized()]
	public static Rect brakeRect2;
	[NonSerialized()]
	public static Rect leftRect;
	[NonSerialized()]
	public static Rect rightRect;
	[SerializeField()]
	public GameObject smoke;
	[SerializeField()]
	public GameObject smoke2;
	[SerializeField()]
	public GameObject smoke3;
	[SerializeField()]
	public GameObject brakeLights;
	[SerializeField()]
	public Transform bike;
	[SerializeField()]
	public CarControl Cars;
	[SerializeField()]
	public int startupCar;
	[SerializeField()]
	public CameraControl MainCamera;
	/// <summary>
	/// Chooses which gear logic SendInput runs. When true, a change of direction needs the brake to
	/// be released near standstill first.
	/// </summary>
	[SerializeField()]
	public bool reverseRequiresStop = true;
	[SerializeField()]
	public bool guiEnabled;
	[SerializeField()]
	public GUIStyle BigTextStyle;
	[SerializeField()]
	public GUIStyle TextStyle;
	[SerializeField()]
	public GUIStyle BoxStyle;
	[SerializeField()]
	public GUIStyle camview;
	/// <summary>
	/// Tap-steering ramp value. 0.08 is its idle value, and Update moves it toward ±1.5 while a
	/// side is held.
	/// </summary>
	[SerializeField()]
	public float timer;
	[SerializeField()]
	public Texture2D speedOMeterDial;
	[SerializeField()]
	public Texture2D speedOMeterPointer;
	[SerializeField()]
	public float boostTimer;
	[SerializeField()]
	public GUISkin guiSkin;
	[SerializeField()]
	public CameraControl camcontrol;
	[SerializeField()]
	public float rotationAngle = 200;
	private float rotAngle = 10;
	private Vector2 pivotPoint;
	[SerializeField()]
	public CamSmoothFollow CamSmooth;
	[SerializeField()]
	public GameObject Cam;
	[SerializeField()]
	public AudioClip brakeSound;
	/// <summary>
	/// Respawn points. Reset uses the first child of each entry as the position and changepos uses
	/// the next entry's rotation.
	/// </summary>
	[SerializeField()]
	public Transform[] checkPointArray;
	private GameObject player;
	private Vector3 lastPos;
	private bool reset;
	private int temp;
	private int nearPoint;
	private GameObject[] gos;
	private int m_currentCar;
	private CarControl m_Car;
	private CarTelemetry m_CarTelemetry;
	private CarSettings m_CarSettings;
	private CarCameras m_CarCameras;
	private CarSound m_CarSound;
	private CarControl m_SecondaryCar;
	private bool m_bBrakeRelease;
	
	public virtual void Awake ()
	{
		// Caches the three smoke emitters and silences them. Start repeats this, so the emitters
		// are ready whichever runs first.
		smokeEmitter = (ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter));
		smokeEmitter.emit = false;
		smoke2Emitter = (ParticleEmitter)smoke2.GetComponent(typeof(ParticleEmitter));
		smoke2Emitter.emit = false;
		smoke3Emitter = (ParticleEmitter)smoke3.GetComponent(typeof(ParticleEmitter));
		smoke3Emitter.emit = false;
		applyingBrake = false;
		Brake2 = false;
		brakesoundonce = false;
		currentCheckpoint = 0;
		currentLap = 0;
		// The tagged object is the body that Reset, flash and changepos move and blink. If no
		// object has this tag, those methods fail.
		player = GameObject.FindGameObjectWithTag("playerControl");
		// The setting is stored as the string "True". Any other value, including a missing key,
		// leaves tilt off.
		if ((PlayerPrefs.GetString("tiltControl") == "True"))
		{
			tilt = true;
		}
		else
		{
			tilt = false;
		}
	}
	
	public virtual void Start ()
	{
		// Resets the per-session static state. Static fields outlive a scene reload, so they must
		// be re-initialised here.
		leftTap = false;
		rightTap = false;
		timer = 0.08f;
		boostTimer = 50;
		switchfriction = 0;
		smokeOnce = true;
		stopControls = false;
		// instance must be set before any brake touch, because SendInput starts coroutines through
		// it.
		instance = this;
		smokeEmitter = (ParticleEmitter)smoke.GetComponent(typeof(ParticleEmitter));
		smokeEmitter.emit = false;
		smoke2Emitter = (ParticleEmitter)smoke2.GetComponent(typeof(ParticleEmitter));
		smoke2Emitter.emit = false;
		smoke3Emitter = (ParticleEmitter)smoke3.GetComponent(typeof(ParticleEmitter));
		smoke3Emitter.emit = false;
		m_CarTelemetry = (CarTelemetry)GetComponent(typeof(CarTelemetry));
		CamSmooth = (CamSmoothFollow)Cam.GetComponent(typeof(CamSmoothFollow));
		m_currentCar = startupCar;
		m_Car = (CarControl)Cars.GetComponent(typeof(CarControl));
		m_CarSound = (CarSound)Cars.GetComponent(typeof(CarSound));
		// Example on 1920x1080: brakeRect2 is x 192, y 54, 192 wide and 134.4 tall. leftRect
		// covers x 0–864 from y 270 upward. rightRect starts at x 1056, y 108.
		brakeRect = new Rect((Screen.width * 0.02f), (Screen.height * 0.05f), (Screen.width * 0.1f), (Screen.width * 0.07f));
		brakeRect2 = new Rect((Screen.width * 0.1f), (Screen.height * 0.05f), (Screen.width * 0.1f), (Screen.width * 0.07f));
		leftRect = new Rect(0, (Screen.height * 0.25f), (Screen.width * 0.45f), (Screen.height * 0.75f));
		rightRect = new Rect((Screen.width * 0.55f), (Screen.height * 0.1f), (Screen.width * 0.45f), (Screen.height * 1));
	}
	
	public virtual void Update ()
	{
		// Tap steering ramp. Holding left first snaps timer to -0.08, then subtracts deltaTime
		// until it passes -1.5. Steering is timer/2. After holding for 1 s timer is about -1.08,
		// giving steerValue about -0.54. The floor check happens before subtracting, so it can
		// overshoot by one frame. Right mirrors this upward.
		if ((PlayerPrefs.GetString("tapControl") == "True"))
		{
			if (leftTap)
			{
				if ((timer > 0))
				{
					timer = -0.08f;
				}
				if ((timer >= -1.5f))
				{
					timer -= Time.deltaTime;
				}
				steerValue = (timer / 2);
			}
			else
			{
				if (rightTap)
				{
					if ((timer < 0))
					{
						timer = 0.08f;
					}
					if ((timer <= 1.5f))
					{
						timer += Time.deltaTime;
					}
					steerValue = (timer / 2);
				}
				else
				{
					// With neither side held, only the ramp resets. steerValue keeps its value
					// until SendInput zeroes it when a touch ends.
					timer = 0.08f;
				}
			}
		}
		// Either brake source lights the brake lights.
		if ((applyingBrake || Brake2))
		{
			brakeLights.SetActive(true);
		}
		else
		{
			brakeLights.SetActive(false);
		}
		// Keyboard camera shortcuts. C cycles, and F1–F6 select views 0–5. They only run when a
		// CameraControl is assigned.
		if (MainCamera)
		{
			if (Input.GetKeyDown(KeyCode.C))
			{
				MainCamera.Next();
			}
			if (Input.GetKeyDown(KeyCode.F1))
			{
				MainCamera.SwitchTo(0);
			}
			if (Input.GetKeyDown(KeyCode.F2))
			{
				MainCamera.SwitchTo(1);
			}
			if (Input.GetKeyDown(KeyCode.F3))
			{
				MainCamera.SwitchTo(2);
			}
			if (Input.GetKeyDown(KeyCode.F4))
			{
				MainCamera.SwitchTo(3);
			}
			if (Input.GetKeyDown(KeyCode.F5))
			{
				MainCamera.SwitchTo(4);
			}
			if (Input.GetKeyDown(KeyCode.F6))
			{
				MainCamera.SwitchTo(5);
			}
		}
	}
	
	/// <summary>
	/// Writes steer, motor, brake and handbrake inputs to Car and returns the updated brake-release
	/// flag. The flag lives nowhere else, so the caller must keep the returned value and pass it
	/// back on the next call.
	/// </summary>
	public static bool SendInput(CarControl Car, bool reverseRequiresStop, bool brakeRelease)
	{
		int handbrakeInput = 0;
		// In the Windows editor only the axis steers and the touch loop is skipped. There, brake
		// state comes from applyingBrake and Brake2 via OnGUI.
		if ((Application.platform == RuntimePlatform.WindowsEditor))
		{
			steerValue = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		}
		else
		{
			// Tilt steering needs both the saved setting and the tilt flag read in Awake. Halving
			// the x acceleration damps it.
			if (((PlayerPrefs.GetString("tiltControl") == "True") && tilt))
			{
				steerValue = (Input.acceleration.x / 2);
			}
			Debug.Log("Steer: " + steerValue);
			if (!stopControls)
			{
				{
					int i = 0;
					// Checks every active touch against the brake and tap regions each call.
					for (; i < Input.touchCount; i++)
					{
						Touch t = Input.GetTouch(i);
						// A touch beginning inside brakeRect2 swaps to full reverse (forward 0,
						// reverse 1), records its finger and queues the brake sound. smoke2Off
						// starts only if smokeOnce is still set.
						if (brakeRect2.Contains(t.position))
						{
							if ((Input.GetTouch(i).phase == TouchPhase.Began))
							{
								Brake2 = true;
								brakeFinger = t.fingerId;
								reverseValue = 1;
								forwardValue = 0;
								brakesoundonce = true;
								if (smokeOnce)
								{
									instance.StartCoroutine("smoke2Off");
									smokeOnce = false;
								}
							}
						}
						if ((PlayerPrefs.GetString("tapControl") == "True"))
						{
							// Only touch 0 may clear a tap flag, and any touch inside the region
							// sets it. After the loop a flag is therefore true if any held touch
							// lies in its region.
							if (leftRect.Contains(t.position) && ((Input.GetTouch(i).phase == TouchPhase.Began) || ((Input.GetTouch(i).phase == TouchPhase.Moved) || (Input.GetTouch(i).phase == TouchPhase.Stationary))))
							{
								Debug.Log("left tap");
								leftTap = true;
							}
							else if (i == 0)
							{
								leftTap = false;
							}
							if (rightRect.Contains(t.position) && ((Input.GetTouch(i).phase == TouchPhase.Began) || ((Input.GetTouch(i).phase == TouchPhase.Moved) || (Input.GetTouch(i).phase == TouchPhase.Stationary))))
							{
								Debug.Log("right tap");
								rightTap = true;
							}
							else if (i == 0)
							{
								rightTap = false;
							}
						}
						// A touch ending inside brakeRect2 releases Brake2 and restores forward
						// drive, whatever finger started it.
						if (brakeRect2.Contains(t.position))
						{
							if (((Input.GetTouch(i).phase == TouchPhase.Canceled) || (Input.GetTouch(i).phase == TouchPhase.Ended)))
							{
								Brake2 = false;
								reverseValue = 0;
								forwardValue = 1;
								smokeOnce = true;
								smoke2Emitter.emit = false;
								smoke3Emitter.emit = false;
							}
						}
						// In tap mode, any touch ending stops tap steering and centres the wheel
						// at once.
						if (((Input.GetTouch(i).phase == TouchPhase.Canceled) || (Input.GetTouch(i).phase == TouchPhase.Ended)))
						{
							if ((PlayerPrefs.GetString("tapControl") == "True"))
							{
								leftTap = false;
								rightTap = false;
								steerValue = 0;
							}
							if (t.fingerId == brakeFinger)
							{
								applyingBrake = false;
								reverseValue = 0;
								forwardValue = 1;
								smokeOnce = true;
								smokeEmitter.emit = false;
								smoke2Emitter.emit = false;
								smoke3Emitter.emit = false;
								Brake2 = false;
							}
						}
					}
				}
			}
		}
		// Forward and sideways speed are projections of the velocity on the car's axes. carSpeed
		// and sidewaysVelocity are then squared, so they lose their sign and are compared against
		// GEARSPEEDMIN as squared values.
		float carVelocity = Vector3.Dot(Car.rigidbody.velocity, Car.transform.forward);
		float sidewaysVelocity = Vector3.Dot(Car.rigidbody.velocity, Car.transform.right);
		float angularVelocity = Car.rigidbody.angularVelocity.magnitude;
		float carSpeed = (carVelocity * carVelocity);
		sidewaysVelocity *= sidewaysVelocity;
		float motorInput = 0;
		float brakeInput = 0;
		// Gear only changes once brakeRelease is set. Near rest with both pedals at zero, it drops
		// to neutral and sets the flag. Then at low speed a pressed pedal picks reverse or
		// forward, and forward wins because it is checked last.
		if (reverseRequiresStop)
		{
			if (((carSpeed < GEARSPEEDMIN) && ((forwardValue == 0) && (reverseValue == 0))))
			{
				brakeRelease = true;
				Car.gearInput = 0;
			}
			if (brakeRelease)
			{
				if ((carSpeed < GEARSPEEDMIN))
				{
					if ((reverseValue > 0))
					{
						Car.gearInput = -1;
					}
					if ((forwardValue > 0))
					{
						Car.gearInput = 1;
					}
				}
				else
				{
					// While moving, the gear is matched to the direction of travel only when the
					// car is not sliding or spinning and some pedal is pressed. Example: rolling
					// back at -2 (carSpeed 4) in gear 1 switches gear to -1.
					if (((sidewaysVelocity < GEARSPEEDMIN) && (angularVelocity < GEARSPEEDMIN)))
					{
						if (((carVelocity > 0) && (Car.gearInput <= 0)))
						{
							if (((forwardValue > 0) || (reverseValue > 0)))
							{
								Car.gearInput = 1;
							}
						}
						if (((carVelocity < 0) && (Car.gearInput >= 0)))
						{
							if (((forwardValue > 0) || (reverseValue > 0)))
							{
								Car.gearInput = -1;
							}
						}
					}
				}
			}
			// In reverse the pedals swap roles. reverseValue drives and forwardValue brakes.
			if ((Car.gearInput < 0))
			{
				motorInput = reverseValue;
				brakeInput = forwardValue;
			}
			else
			{
				motorInput = forwardValue;
				brakeInput = reverseValue;
			}
			// Any braking clears brakeRelease, so gear stays locked until the car comes near rest
			// with both pedals released.
			if ((brakeInput > 0))
			{
				brakeRelease = false;
			}
		}
		else
		{
			// Without the stop rule the gear follows velocity directly. Moving forward above the
			// threshold, reverseValue brakes. At or below it, reverseValue above 0.2 engages
			// reverse under power with no brake. Otherwise forwardValue picks gear 1.
			if ((carVelocity > GEARSPEEDMIN))
			{
				Car.gearInput = 1;
				motorInput = forwardValue;
				brakeInput = reverseValue;
			}
			else
			{
				if (((carVelocity <= GEARSPEEDMIN) && (reverseValue > GEARSPEEDMIN)))
				{
					Car.gearInput = -1;
					motorInput = reverseValue;
					brakeInput = 0;
				}
				else
				{
					if (((forwardValue > GEARSPEEDMIN) && (reverseValue <= 0)))
					{
						Car.gearInput = 1;
						motorInput = forwardValue;
						brakeInput = 0;
					}
					else
					{
						if ((forwardValue > GEARSPEEDMIN))
						{
							Car.gearInput = 1;
						}
						else
						{
							if ((reverseValue > GEARSPEEDMIN))
							{
								Car.gearInput = -1;
							}
							else
							{
								Car.gearInput = 0;
							}
						}
					}
				}
			}
			// This mode never carries the release state over between calls.
			brakeRelease = false;
		}
		// handbrakeInput is always 0 here.
		Car.steerInput = steerValue;
		Car.motorInput = motorInput;
		Car.brakeInput = brakeInput;
		Car.handbrakeInput = handbrakeInput;
		return brakeRelease;
	}
	
	/// <summary>
	/// Converts screen fractions to pixels. Example: (0.25, 0.89, 0.35, 0.2) on 1280x720 gives x
	/// 320, y 640.8, width 448, height 144.
	/// </summary>
	private Rect ScrRect(float x, float y, float wd, float ht)
	{
		return new Rect((x * Screen.width), (y * Screen.height), (wd * Screen.width), (ht * Screen.height));
	}
	
	/// <summary>
	/// Started by name through StartCoroutine, so renaming it silently breaks the call. Smoke is
	/// emitted for 2 s only when the sound component reports a forward gear; otherwise it does
	/// nothing.
	/// </summary>
	public virtual IEnumerator smokeOff()
	{
		if ((m_CarSound.currentGear > 0))
		{
			smokeEmitter.emit = true;
			yield return new WaitForSeconds(2f);
			smokeEmitter.emit = false;
		}
	}
	
	/// <summary>
	/// Same two-second burst as smokeOff, but for the second and third emitters. The Brake2 paths
	/// start this one.
	/// </summary>
	public virtual IEnumerator smoke2Off()
	{
		if ((m_CarSound.currentGear > 0))
		{
			smoke2Emitter.emit = true;
			smoke3Emitter.emit = true;
			yield return new WaitForSeconds(2f);
			smoke2Emitter.emit = false;
			smoke3Emitter.emit = false;
		}
	}
	
	/// <summary>
	/// Draws an empty box at pos. The style's text colour ends as it started, so the shared style
	/// is left unchanged.
	/// </summary>
	private void GUIBoxedText(Rect pos, string text, GUIStyle textStyle, Color textColor)
	{
		GUI.Box(pos, string.Empty);
		Color oldColor = textStyle.normal.textColor;
		textStyle.normal.textColor = textColor;
		textStyle.normal.textColor = oldColor;
	}
	
	public virtual void OnGUI()
	{
		// When the GUI is disabled, the brake sound and the editor brake-to-pedal mapping below
		// are skipped too.
		if (!guiEnabled)
		{
			return;
		}
		GUI.skin = guiSkin;
		CarControl car = Cars;
		Rect textRect = ScrRect(0.25f, 0.89f, 0.35f, 0.2f);
		// Unity can call OnGUI several times per frame, so the flag is cleared right away to keep
		// to one clip per brake.
		if (brakesoundonce)
		{
			if ((PlayerPrefs.GetString("SoundOn") == "True"))
			{
				AudioSource.PlayClipAtPoint(brakeSound, Camera.main.transform.position, 0.1f);
			}
			Invoke("stopBrake_Sound", 1);
			brakesoundonce = false;
		}
		// Editor-only mapping of applyingBrake to reverse pedal values, starting smokeOff once per
		// press. Pedals return to forward only when neither brake is held, so releasing one brake
		// doesn't cancel the other.
		if ((Application.platform == RuntimePlatform.WindowsEditor))
		{
			if (applyingBrake)
			{
				CamSmooth.followVelocity = false;
				reverseValue = 1;
				forwardValue = 0;
				if (smokeOnce)
				{
					instance.StartCoroutine("smokeOff");
					smokeOnce = false;
				}
			}
			else
			{
				if ((applyingBrake == false && Brake2 == false))
				{
					reverseValue = 0;
					CamSmooth.followVelocity = false;
					forwardValue = 1;
					smokeOnce = true;
				}
			}
		}
		// Same mapping for Brake2, using smoke2Off. It runs after the applyingBrake block, and
		// both set the same values when braking.
		if ((Application.platform == RuntimePlatform.WindowsEditor))
		{
			if (Brake2)
			{
				CamSmooth.followVelocity = false;
				reverseValue = 1;
				forwardValue = 0;
				if (smokeOnce)
				{
					instance.StartCoroutine("smoke2Off");
					smokeOnce = false;
				}
			}
			else
			{
				if ((Brake2 == false && applyingBrake == false))
				{
					reverseValue = 0;
					CamSmooth.followVelocity = false;
					forwardValue = 1;
					smokeOnce = true;
				}
			}
		}
		string gearStr;
		int gear;
		if (m_CarSound)
		{
			gear = m_CarSound.currentGear;
			// A positive gear shows as its number, a negative one as "R" and zero as "N". Without
			// a CarSound the car's own gear text is used.
			gearStr = (((gear > 0)) ? gear.ToString() : ((gear < 0)) ? "R" : "N");
		}
		else
		{
			gear = car.gearInput;
			gearStr = car.getGear();
		}
		textRect.y -= 350;
		textRect.x += 20;
		textRect.width = 520;
		textRect.height = 270;
	}
	
	public virtual void switchfrictioneffect()
	{
		// Wraps after 3, giving the sequence 0, 1, 2, 3, 0.
		switchfriction += 1;
		if ((switchfriction > 3))
		{
			switchfriction = 0;
		}
	}
	
	public virtual void stopBrake_Sound()
	{
		brakesoundonce = false;
		// Also cancels any further pending calls of itself, such as those queued by repeated
		// brakes.
		CancelInvoke("stopBrake_Sound");
	}
	
	public virtual void Reset()
	{
		// Making the body kinematic stops physics from fighting the teleport. The position is set
		// at once, while the Invokes only schedule work: levelling at 0.2 s and physics back on at
		// 0.5 s. checkPointArray must cover currentCheckpoint and each entry needs a child.
		player.rigidbody.isKinematic = true;
		Invoke("changepos", 0.2f);
		player.transform.position = checkPointArray[currentCheckpoint].transform.GetChild(0).transform.position;
		Invoke("changespeedAgain", 0.5f);
	}
	
	/// <summary>
	/// Blinks the car twice over about 0.6 s: hide, wait 0.2 s, show, wait, hide, wait, show. The
	/// root object's name picks which set of named child meshes is toggled. A name other than
	/// Control1–3 does nothing, and a missing child makes the lookup throw partway, which can leave
	/// the car hidden.
	/// </summary>
	public virtual IEnumerator flash()
	{
		if ((player.transform.root.name == "Control1"))
		{
			player.transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = false;
			yield return new WaitForSeconds(0.2f);
			player.transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = true;
			yield return new WaitForSeconds(0.2f);
			player.transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = false;
			player.transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = false;
			yield return new WaitForSeconds(0.2f);
			player.transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = true;
			player.transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = true;
		}
		else
		{
			// Second car layout: its interior sits outside the "prefab" child and its wheels have
			// different names.
			if ((player.transform.root.name == "Control2"))
			{
				player.transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = false;
				yield return new WaitForSeconds(0.2f);
				player.transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = true;
				yield return new WaitForSeconds(0.2f);
				player.transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = false;
				player.transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = false;
				yield return new WaitForSeconds(0.2f);
				player.transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = true;
				player.transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = true;
			}
			else
			{
				// Third car layout: its interior and steering wheel are reached through a child of
				// the named object.
				if ((player.transform.root.name == "Control3"))
				{
					player.transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = false;
					yield return new WaitForSeconds(0.2f);
					player.transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = true;
					yield return new WaitForSeconds(0.2f);
					player.transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = false;
					player.transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = false;
					yield return new WaitForSeconds(0.2f);
					player.transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = true;
					player.transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = true;
				}
			}
		}
	}
	
	public virtual void changepos()
	{
		// Transform.rotation returns a Quaternion struct, so each edit is read, changed and
		// assigned back. The x and then z components are cleared one at a time.
		Quaternion rotation = player.transform.rotation;
		rotation.z = 0;
		player.transform.rotation = rotation;
		rotation = player.transform.rotation;
		rotation.x = 0;
		player.transform.rotation = rotation;
		// Lifts the car 0.1 units along its own up axis, clear of the ground.
		player.transform.Translate(0, 0.1f, 0);
		// Faces the car toward the next checkpoint's rotation when one exists. On the last
		// checkpoint it keeps the levelled rotation.
		if (((currentCheckpoint + 1) < checkPointArray.Length))
		{
			player.rigidbody.MoveRotation(checkPointArray[(currentCheckpoint + 1)].transform.rotation);
		}
	}
	
	public virtual void changespeedAgain()
	{
		// Runs 0.5 s after Reset, after changepos at 0.2 s, handing the body back to physics.
		player.rigidbody.isKinematic = false;
	}
}
