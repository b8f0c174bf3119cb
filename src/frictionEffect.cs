/*
 * Drives the player car's contact feedback. Each frame, Update casts up to four rays in a fixed
 * priority order: forward against opponents, then right, left and forward against terrain. It
 * shows spark or explosion objects chosen by CarMain.switchfriction, while the collision and
 * trigger callbacks handle bumps, fences, boosters, lap checkpoints and ramps. Shared flags link
 * these paths: soundbool and frictbool stop sounds and effects from repeating until
 * disableFriction or disableexplosion clears them, and fencecollided and wreck hold crash state
 * between slowMotionEffect and resetTime. A hard crash runs slowMotionEffect, which later calls
 * resetTime to reset the car, blink it with the flash coroutine and restore camera and engine
 * audio.
 */
using UnityEngine; using System.Collections;
public class frictionEffect : MonoBehaviour
{
    public AudioClip collisionSound;
    public AudioClip roadcolSound;
    public AudioClip boostPickup;
    public AudioClip windshieldBreak;
    public GameObject friction;
    public GameObject friction1;
    public GameObject friction2;
    public GameObject explosion;
    public GameObject orgfriction;
    public GameObject orgfriction1;
    public GameObject orgfriction2;
    /// <summary>
    /// Shared by all four raycasts in Update; the else-if chain stops at the first ray that hits,
    /// so only that ray's result is read.
    /// </summary>
    RaycastHit hit;
    bool raycastbool = false;
    /// <summary>
    /// Latches the Trigger counter so one pass adds only one; setFalseAgain clears it 5 seconds
    /// after each entry.
    /// </summary>
    bool once = false;
    /// <summary>
    /// Set after a collision or windshield sound plays, so the per-frame raycast branches play it
    /// only once per contact; disableFriction and disableexplosion clear it.
    /// </summary>
    bool soundbool = false;
    bool onetime = false;
    public int counter;
    public int waypoint;
    int random;
    /// <summary>
    /// True while an OnCollisionEnter effect is showing on a timer, which keeps Update's no-hit
    /// branch from hiding that effect early.
    /// </summary>
    bool frictbool = false;
    float carspeed;
    bool changespeed = false;
    public int count = 0;
    public CarControl carcontrolScript;
    Vector3 temp;
    Vector3 temprotx;
    Vector3 temprotz;
    /// <summary>
    /// Single-bit layer mask (1 &lt;&lt; 9), so the forward opponent ray only hits colliders on
    /// layer 9.
    /// </summary>
    int opponentLayerMask = 512;
    /// <summary>
    /// 1 &lt;&lt; 8, so the side and front terrain rays only hit colliders on layer 8.
    /// </summary>
    int terrainLayerMask = 256;
    public int checkPoint;
    bool playerAngle1 = true;
    bool playerAngle2;
    bool playerAngle3;
    public bool lapFinished = false;
    /// <summary>
    /// check1 to check5 record checkpoints 1 to 5; each is set only if all lower ones are already
    /// set, so they fill in order.
    /// </summary>
    public bool check1;
    public bool check2;
    public bool check3;
    public bool check4;
    public bool check5;
    public SimpleGUI Simplegui_Script;
    public CarMain carmain_Script;
    public CameraControl Camcontrol_script;
    public GameObject glassBreak;
    /// <summary>
    /// Static, so every instance shares one count; each booster pickup adds one and each Start
    /// resets it to 0.
    /// </summary>
    public static int nitroCount = 0;
    /// <summary>
    /// Set by fence contact and cleared only in resetTime; while true, Update's no-hit branch
    /// leaves carcontrolScript.stopShake alone.
    /// </summary>
    bool fencecollided = false;
    /// <summary>
    /// True from slowMotionEffect until resetTime; the front terrain branch checks it so a crash
    /// already in progress isn't started again.
    /// </summary>
    public bool wreck;
    public GameObject fireworkEffect;
    public GameObject hurdles;
    CarSound carsound_script;
    public GameObject carAudio;

    void Start()
    {
        // Returns every flag to its starting value so a reloaded scene inherits no crash, lap or
        // sound state; the CarSound lookup at the end assumes that component is on the same
        // object.
        counter = 0;
        count = 0;
        once = false;
        soundbool = false;
        onetime = false;
        frictbool = false;
        changespeed = false;
        lapFinished = false;
        playerAngle1 = true;
        playerAngle2 = false;
        playerAngle3 = false;
        checkPoint = 0;
        nitroCount = 0;
        check1 = false;
        check2 = false;
        check3 = false;
        check4 = false;
        check5 = false;
        fencecollided = false;
        wreck = false;
        
        //for tracks
        opponentLayerMask = 512;

        //for Offroad track
        terrainLayerMask = 256;

        //call CarSound script
        carsound_script = gameObject.GetComponent<CarSound>();
    }

    /// <summary>
    /// Each frame runs the upside-down recovery check, then at most one of four raycast branches,
    /// tried in order so an opponent ahead wins over terrain to the right, then the left, then the
    /// front; if none hits, the last branch clears the effects.
    /// </summary>
    void Update()
    {
        // eulerAngles.z runs from 0 to 360, so 90 to 270 means the car is on its side or roof; for
        // example, z = 180 is fully upside down.
        if (transform.eulerAngles.z >= 90 && transform.eulerAngles.z <= 270)
        {
            // Resets only once the car has nearly stopped (under 2 units per second) and the first
            // 5 seconds of the level are over; while this holds, each frame calls Reset and starts
            // another flash coroutine.
            if(rigidbody.velocity.magnitude < 2 && Time.timeSinceLevelLoad > 5)
            {
                print("reset");
                carmain_Script.Reset();
                StartCoroutine("flash");
            }
        }

        //check for track1 friction 1
        if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), transform.forward,out hit, 4, opponentLayerMask))
        {
            // The ray starts 1 unit above the pivot, reaches 4 units forward and only tests the
            // opponent mask.
            Debug.DrawRay(transform.position + new Vector3(0, 1, 0), transform.forward * 4, Color.red);

            // Uses Contains, so any tag with Opponent in it counts.
            if (hit.collider.tag.Contains("Opponent"))
            {
                // Kinematic bodies are skipped because physics doesn't drive them; zeroing spin
                // keeps the bump from turning the car.
                if (!rigidbody.isKinematic)
                {
                    rigidbody.angularVelocity = Vector3.zero;
                }

                // soundbool stops this from firing again every frame while the ray keeps touching
                // the same car.
                if (!soundbool)
                {
                    if (PlayerPrefs.GetString("SoundOn") == "True")
                    {
                        AudioSource.PlayClipAtPoint(collisionSound, transform.position);
                    }
                    // Plays the bump clip on the hit opponent's first child, so that child needs
                    // an Animation holding this clip.
                    hit.transform.GetChild(0).animation.Play("opponentCar1Anim1");
                    soundbool = true;
                }

                // switchfriction selects the effect: 0 uses orgfriction, 1 explosion and 2
                // friction; 3 or any other value shows nothing on this branch.
                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = hit.point;
                    orgfriction.SetActive(true);

                    // This runs on every frame of contact, so the timers stack up; when the first
                    // disableFriction fires, its CancelInvoke drops the rest.
                    Invoke("disableFriction", 0.8f);
                }
                else if (CarMain.switchfriction == 1)
                {
                    explosion.transform.position = hit.point;
                    explosion.SetActive(true);
                    
                    Invoke("disableexplosion", 0.15f);
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = hit.point;
                    friction.SetActive(true);

                    Invoke("disableFriction", 0.15f);
                }
            }
        }
        // check for Friction on track1 for right and left
        else if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), transform.right, out hit, 2, terrainLayerMask))
        {
            // Reached only when the opponent ray missed; the side rays are 2 units long and use
            // the terrain mask, so they only catch terrain right beside the car.
            Debug.DrawRay(transform.position + new Vector3(0, 1, 0), transform.right * 0.5f, Color.red);

            // Exact tag match here, while the left and front branches use Contains.
            if (hit.collider.tag == "Terrain")
            {
                if (!rigidbody.isKinematic)
                {
                    rigidbody.angularVelocity = Vector3.zero;
                }

                // No timer is set in this branch; the effect stays on until a frame where no ray
                // hits and the last branch calls disableFriction.
                if (CarMain.switchfriction == 0)
                {
                    // Placed 0.8 units up and one unit to the car's right, since transform.right
                    // has length 1.
                    orgfriction.transform.position = transform.position + new Vector3(0, 0.8f, 0) + transform.right;
                    orgfriction.SetActive(true);
                }
                else if (CarMain.switchfriction == 1)
                {
                    // Mode 1 shows orgfriction1 where it already sits, without moving it; mode 3
                    // does the same with friction1.
                    orgfriction1.SetActive(true);
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = transform.position + new Vector3(0, 0.4f, 0) + transform.right;
                    friction.SetActive(true);
                }
                else if (CarMain.switchfriction == 3)
                {
                    friction1.SetActive(true);
                }

                // Stops CarControl's shake while scraping; the no-hit branch sets it back to false
                // unless a fence is being touched.
                carcontrolScript.stopShake = true;
            }
        }
        else if (Physics.Raycast(transform.position + new Vector3(0, 1, 0), -transform.right, out hit, 2, terrainLayerMask))
        {
            // Mirror of the right-side branch along -transform.right, with orgfriction2 and
            // friction2 as the effects that stay in place.
            Debug.DrawRay(transform.position + new Vector3(0, 1, 0), -transform.right * 0.5f, Color.red);

            if (hit.collider.tag.Contains("Terrain"))
            {
                if (!rigidbody.isKinematic)
                {
                    rigidbody.angularVelocity = Vector3.zero;
                }
                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = transform.position + new Vector3(0, 0.8f, 0) + -transform.right;
                    orgfriction.SetActive(true);
                }
                else if (CarMain.switchfriction == 1)
                {
                    orgfriction2.SetActive(true);
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = transform.position + new Vector3(0, 0.4f, 0) + -transform.right;
                    friction.SetActive(true);
                }
                else if (CarMain.switchfriction == 3)
                {
                    friction2.SetActive(true);
                }

                carcontrolScript.stopShake = true;
            }
        }

        // check for Track2 for friction when colliding with wall (windscreen breaking effect)
        else if (Physics.Raycast(transform.position + new Vector3(0, 0.8f, 0), transform.forward, out hit, 4, terrainLayerMask))
        {
            // The front terrain ray starts lower than the opponent ray (0.8 units up) and is only
            // cast when both side rays missed.
            Debug.DrawRay(transform.position + new Vector3(0, 0.8f, 0), transform.forward * 4f, Color.red);

            if (hit.collider.tag.Contains("Terrain"))
            {
                //car speed
                if (transform.rigidbody.velocity.magnitude > 5)
                {
                    if (!rigidbody.isKinematic)
                    {
                        rigidbody.angularVelocity = Vector3.zero;
                    }
                    carcontrolScript.stopShake = true;
                }

                // At 10 or more, the hit counts as a crash: the windshield sound plays once and
                // slow motion starts unless a wreck is already running. Speed 12 does both; speed
                // 7 only triggers the block above.
                if (transform.rigidbody.velocity.magnitude >= 10)
                {
                    if (!soundbool)
                    {
                        if (PlayerPrefs.GetString("SoundOn") == "True")
                        {
                            audio.PlayOneShot(windshieldBreak, 2);
                        }
                        soundbool = true;
                    }
                    if (!wreck)
                        slowMotionEffect();
                }

            }
        }
        else
        {
            // No ray hit this frame: clear all friction effects unless an OnCollisionEnter timer
            // owns them, and release the shake unless a fence is being touched.
            if (!frictbool)
                Invoke("disableFriction", 0f);
            if (!fencecollided)
                carcontrolScript.stopShake = false;
        }
    }

    /// <summary>
    /// Runs once when a contact begins; effect display, opponent bump, fence crash and landing are
    /// checked separately, so one collision can trigger several of them.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag.Equals("friction") || col.transform.tag.Equals("Opponent"))
        {
            // Every contact point moves the same effect object, so it ends up at the last point;
            // each point also queues a timer, and the first one to fire cancels the others.
            foreach (ContactPoint contact in col.contacts)
            {
                // Marks the effect as owned by a timer so Update's no-hit branch doesn't hide it
                // first.
                frictbool = true;

                if (CarMain.switchfriction == 0)
                {
                    orgfriction.transform.position = contact.point + new Vector3(0, 0.25f, 0);
                    orgfriction.SetActive(true);

                    Invoke("disableFriction", 1f);
                }
                else if (CarMain.switchfriction == 1)
                {
                    explosion.transform.position = contact.point;
                    explosion.SetActive(true);
                    
                    Invoke("disableexplosion", 0.15f);
                }
                else if (CarMain.switchfriction == 2)
                {
                    friction.transform.position = contact.point + new Vector3(0, 0.25f, 0);
                    friction.SetActive(true);

                    Invoke("disableFriction", 0.15f);
                }
            }
        }

        // Unlike the raycast path, this sound isn't gated by soundbool, so every new contact with
        // an opponent plays it.
        if (col.transform.tag.Equals("Opponent"))
        {
            if (!rigidbody.isKinematic)
            {
                rigidbody.angularVelocity = Vector3.zero;
            }
            col.gameObject.transform.GetChild(0).animation.Play("opponentCar1Anim1");
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                AudioSource.PlayClipAtPoint(collisionSound, transform.position);
            }
        }

        // fence collision
        if (col.gameObject.tag == "fence")
        {
            // 8 units per second or more counts as a fence crash; here slowMotionEffect runs
            // without the wreck check used in Update.
            if (transform.rigidbody.velocity.magnitude >= 8)
            {
                if (PlayerPrefs.GetString("SoundOn") == "True")
                {
                    audio.PlayOneShot(windshieldBreak, 2);
                }
                fencecollided = true;
                carcontrolScript.stopShake = true;
                slowMotionEffect();
            }
        }

        //tilt
        if (col.gameObject.tag == "Terrain" || col.gameObject.tag == "Ground")
        {
            // Touching Terrain or Ground ends a ramp jump: tilt steering returns if the
            // tiltControl preference is on, and CarSound leaves ramp mode, undoing what the
            // rampenter trigger set.
            if (PlayerPrefs.GetString("tiltControl") == "True")
            {
                CarMain.tilt = true;
            }
            //terrain for carsound
            carsound_script.rampjump = false;
        }
    }

    /// <summary>
    /// Runs on every physics step of an ongoing contact, holding spin at zero against opponents and
    /// keeping the fence flags set so Update doesn't release the shake while the car grinds a
    /// fence.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        if (col.transform.tag.Equals("Opponent"))
        {
            if (!rigidbody.isKinematic)
            {
                rigidbody.angularVelocity = Vector3.zero;
            }
        }

        // fence collision
        if (col.gameObject.tag == "fence")
        {
            fencecollided = true;
            carcontrolScript.stopShake = true;

            carcontrolScript.stopShake = true;
        }
    }


    /// <summary>
    /// Handles trigger volumes by tag or by object name; the checks are separate ifs, so an object
    /// that matches several is handled by each.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Checking Trigger
        if (other.gameObject.tag.Equals("Trigger"))
        {
            // Only the first entry counts, and every entry queues setFalseAgain 5 s later.
            // Entering at t=0 and t=3 gives one increment, and once clears at t=5.
            if (!once)
            {
                counter = counter + 1;
                once = true;
            }


            Invoke("setFalseAgain", 5);
        }

        if (other.gameObject.tag.Equals("wrongdirection") || other.gameObject.tag.Equals("wrongdirectiontrack2"))
        {
            // SimpleGUI.waypointtrig is static and counts every such trigger crossed; the
            // trigger's name must be an integer string, since int.Parse throws on anything else.
            SimpleGUI.waypointtrig++;
            waypoint = SimpleGUI.waypointtrig;
            CarMain.currentCheckpoint = int.Parse(other.gameObject.transform.name);
        }

        //for booster
        if (other.gameObject.tag.Equals("booster"))
        {
            // Each booster plays its sound, adds to nitroCount, shows fireworks at the pickup for
            // 0.8 s and calls nitroBoost; destroying the pickup stops it from counting twice.
            if (PlayerPrefs.GetString("SoundOn") == "True")
            {
                audio.PlayOneShot(boostPickup, 2);
            }
            nitroCount++;
            fireworkEffect.SetActive(true);
            fireworkEffect.transform.position = other.gameObject.transform.position;
            Invoke("fireworkFalse", 0.8f);

            carcontrolScript.nitroBoost();
            Destroy(other.gameObject);
        }

        // The name must parse as an integer. Entering 1, 3, 2 sets check1 and check2 but not
        // check3, because 3 came before 2; checkpoint 3 must be entered again before 6 can finish
        // the lap.
        if (other.gameObject.tag.Equals("Checkpoints"))
        {
            checkPoint = int.Parse(other.gameObject.name);

            if (checkPoint == 1)
                check1 = true;

            if (checkPoint == 2 && check1)
                check2 = true;

            if (checkPoint == 3 && check1 && check2)
                check3 = true;

            if (checkPoint == 4 && check1 && check2 && check3)
                check4 = true;

            if (checkPoint == 5 && check1 && check2 && check3 && check4)
                check5 = true;

            // Lap end: stops input and the AI cars, moves the camera to its level view, hands
            // motion to hoMove and opens the level dialogue.
            if (checkPoint == 6 && check1 && check2 && check3 && check4 && check5)
            {
                lapFinished = true;
                 

                // for dialog
                CarMain.stopControls = true;
                Camcontrol_script.counter = 5;
                Camcontrol_script.levelCam();

                // CarControl is turned off and hoMove on for the same object, while isKinematic
                // below stops physics from moving the body.
                gameObject.GetComponent<CarControl>().enabled = false;
                gameObject.GetComponent<hoMove>().enabled = true;

                rigidbody.isKinematic = true;
                // Disabling this component stops Update, so no more raycast effects or upside-down
                // resets run after the lap.
                enabled = false;

                //stop AI cars
                AI_Script.stopCarbool = true;
                AI_Script1.stopCarbool = true;

                hurdles.SetActive(false);
                
                Simplegui_Script.levelDialogue();
            }
        }

        // Moves through three stages by trigger name: stage 2 clears stage 1 and stage 3 clears
        // stage 2.
        if (other.gameObject.name.Equals("playerangle2"))
        {
            playerAngle1 = false;
            playerAngle2 = true;
        }

        if (other.gameObject.name.Equals("playerangle3"))
        {
            playerAngle2 = false;
            playerAngle3 = true;
        }


        //jump height calculation
        if (other.gameObject.name.Equals("rampenter"))
        {
            // Tilt steering is turned off for the jump and comes back when OnCollisionEnter sees
            // Terrain or Ground.
            if (PlayerPrefs.GetString("tiltControl") == "True")
            {
                CarMain.tilt = false;
            }
            // ForceMode.Force acts for one physics step, so 6000 gives an impulse of 6000 ×
            // fixedDeltaTime, for example 120 at 0.02 s. From 1 to 25 units per second the car
            // gets a forward push, above 25 a small backward one, and below 1 nothing.
            if (transform.rigidbody.velocity.magnitude >= 1 && transform.rigidbody.velocity.magnitude <= 25)
            {
                rigidbody.AddForce(transform.forward * 6000, ForceMode.Force);
            }
            else if (transform.rigidbody.velocity.magnitude > 25)
            {
                rigidbody.AddForce(-transform.forward * 70, ForceMode.Force);
            }

            //terrain for carsound
            carsound_script.rampjump = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
    }

    void setFalseAgain()
    {
        once = false;
    }

    /// <summary>
    /// Hides all six friction objects whichever mode showed them and clears frictbool and soundbool
    /// so effects and sounds can show again. It sets angularDrag to 0.075 and cancels any
    /// disableFriction calls still queued, so stacked timers end here.
    /// </summary>
    void disableFriction()
    {
        frictbool = false;
        friction.SetActive(false);
        friction1.SetActive(false);
        friction2.SetActive(false);
        orgfriction.SetActive(false);
        orgfriction1.SetActive(false);
        orgfriction2.SetActive(false);
        soundbool = false;
        rigidbody.angularDrag = 0.075f;
        CancelInvoke("disableFriction");
    }

    /// <summary>
    /// The explosion counterpart of disableFriction: hides the explosion, clears both flags and
    /// drops any queued calls.
    /// </summary>
    void disableexplosion()
    {
        frictbool = false;
        explosion.SetActive(false);
        soundbool = false;
        
        CancelInvoke("disableexplosion");
    }

    /// <summary>
    /// Runs after slowMotionEffect's delay. It restores normal time, clears the crash flags,
    /// returns the camera to state 0, resets the car and blinks it, then schedules the remaining
    /// cleanup.
    /// </summary>
    void resetTime()
    {
        Time.timeScale = 1;
        glassBreak.SetActive(false);
        wreck = false;
        fencecollided = false;

        Camcontrol_script.counter = 0;
        Camcontrol_script.Next();
        carmain_Script.Reset();
        StartCoroutine("flash");

        // Time is back at scale 1 by now, so these delays are 0.5 and 1 real seconds.
        Invoke("setslowMotion", 0.5f);
        Invoke("startsound", 1);

        CancelInvoke("resetTime");
    }

    void setslowMotion()
    {
        Camcontrol_script.slowMotion = false;
    }

    /// <summary>
    /// Re-enables the engine audio object only if the SoundOn preference is exactly "True"; any
    /// other value leaves it off.
    /// </summary>
    void startsound()
    {
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            carAudio.SetActive(true);
        }
        else
        {
            carAudio.SetActive(false);
        }
        CancelInvoke("startsound");
    }

    /// <summary>
    /// Starts a crash: time runs at 20% speed, engine audio and every booster are cut, the glass
    /// effect shows and the camera moves to state 4; wreck stays true until resetTime.
    /// </summary>
    void slowMotionEffect()
    {
        Time.timeScale = 0.2f;
        carAudio.SetActive(false);
        glassBreak.SetActive(true);

        wreck = true;

        //for carcontrol script stop
        CarControl.nitroboost = false;
        // Clears the static boost flags and turns off each booster so the reset doesn't carry any
        // boost over.
        carcontrolScript.boosternitroOff();
        CarControl.carBoost = false;
        carcontrolScript.boosterOff();
        carcontrolScript.booster2Off();
        carcontrolScript.booster3Off();
        carcontrolScript.booster4Off();

        //for camerashake
        Camcontrol_script.slowMotion = true;
        Camcontrol_script.counter = 4;
        Camcontrol_script.Next();

        // Invoke counts scaled time, so at timeScale 0.2 this 0.45 s delay lasts 0.45 / 0.2 = 2.25
        // real seconds.
        Invoke("resetTime", 0.45f);
    }

    void fireworkFalse()
    {
        fireworkEffect.SetActive(false);
    }

    /// <summary>
    /// Blinks the car by switching its renderers off and on twice, 0.2 s apart, for 0.6 s of
    /// waiting that ends with the car visible. The root object's name picks which renderers are
    /// used; any other root name does nothing. Each child path named here must exist under this
    /// transform.
    /// </summary>
    IEnumerator flash()
    {
        if (transform.root.name.Equals("Control1"))
        {
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = false;

            // WaitForSeconds uses scaled time, so the blink slows down if the time scale is
            // lowered.
            yield return new WaitForSeconds(0.2f);
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = true;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("prefab").FindChild("Body_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_4").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_04_Interior").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheel_FL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_FR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("SportCoupe_SteeringWheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Wheel_RR").GetChild(0).renderer.enabled = true;
            
        }

        else if (transform.root.name.Equals("Control2"))
        {
            // Control2 also toggles an interior renderer that sits outside the prefab child.
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = true;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("Car_22_Interior").FindChild("Car_22_Interior_D").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Body_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_22").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Lwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("front_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("GameObject").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Rwheel").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("back_Lwheel").GetChild(0).renderer.enabled = true;
            
        }

        else if (transform.root.name.Equals("Control3"))
        {
            // Control3 reaches each wheel and the steering wheel through their first child, as the
            // other cars do.
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = true;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = false;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = false;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = false;

            yield return new WaitForSeconds(0.2f);
            transform.FindChild("prefab").FindChild("Body_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_L").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("break_R").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Glass_light").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Matte_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Taillights_23").renderer.enabled = true;
            transform.FindChild("prefab").FindChild("Car_23_Interior").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelbackR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontL").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("wheelfrontR").GetChild(0).renderer.enabled = true;
            transform.FindChild("prefab").FindChild("steeringwheel").GetChild(0).renderer.enabled = true;
            
        }

    }
}
