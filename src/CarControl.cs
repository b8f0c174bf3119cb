/*
 * Pushes the car's friction and force settings to its four wheels on every physics step and splits
 * motor and brake slip between the front and rear axles. It also limits steering by speed and adds
 * air and friction drag. Update adds up distance, pulls input through CarMain.SendInput and
 * computes the left and right steer angles, which FixedUpdate then writes to the front wheel
 * colliders. Static flags such as carBoost, nitroboost, switchCounter and groundhit are shared
 * state, and Start resets them. While carBoost is set and the car is off the ground, FixedUpdate
 * raises the limits and schedules Invoke calls whose handlers reload drag, motor and speed values
 * from PlayerPrefs. Touching a collider tagged "Ground" either shakes the camera or ends a boost.
 */
using System;
using UnityEngine;

[Serializable]
public class CarControl : MonoBehaviour
{
    public CarWheel WheelFL;
    public CarWheel WheelFR;
    public CarWheel WheelRL;
    public CarWheel WheelRR;
    public CarAntiRollBar AntiRollFront;
    public CarAntiRollBar AntiRollRear;
    public CameraControl camScript;
    public Transform CenterOfMass;

    /// <summary>
    /// Dead zone for steerInput in CalculateSteerAngles; input strictly between lowerRange and
    /// upperRange gives zero steer. Start sets both to 0, so any nonzero input steers.
    /// </summary>
    [NonSerialized] public static float upperRange;
    [NonSerialized] public static float lowerRange;

    public CarFrictionCurve ForwardWheelFriction;
    public CarFrictionCurve SidewaysWheelFriction;

    public bool optimized;
    public bool readUserInput;
    public bool reverseRequiresStop = true;

    public float steerInput;
    public float motorInput;
    public float brakeInput;
    public float handbrakeInput;
    public int gearInput = 1;

    public float steerMax = 45;
    /// <summary>
    /// Loaded from PlayerPrefs "carAcceleration" (0 when the key is absent, which zeroes all motor
    /// slip). Boosts raise it to 80 or 100. ApplyTraction also compares it against wheel speed.
    /// </summary>
    int motorMax;
    public float brakeMax = 1;
    public float autoSteerLevel = 1;
    public bool autoMotorMax = true;
    public bool autoBrakeMax = true;
    public float antiRollLevel = 1;
    public float motorPerformancePeak = 5;
    public float motorForceFactor = 1;
    /// <summary>
    /// At 0.5 both axles get full motor slip; above 0.5 the front is scaled down, below 0.5 the
    /// rear is.
    /// </summary>
    public float motorBalance = .5f;
    public float brakeForceFactor = 1.5f;
    public float brakeBalance = .5f;
    public float sidewaysDriftFriction = 0.35f;
    public float staticFrictionMax = 1500;
    public float frontSidewaysGrip = 1;
    public float rearSidewaysGrip = 1;

    public bool serviceMode;

    public float airDrag = 6.6f;
    public float frictionDrag = 30;
    public float rollingFrictionSlip = 0.075f;

    public bool tractionV3;

    /// <summary>
    /// Loaded from PlayerPrefs "maxSpeed". It is the upper end of the tractionV3 fade and is copied
    /// into carSpeed every frame.
    /// </summary>
    int maxSpeed;

    /// <summary>
    /// Passed into CarMain.SendInput and replaced by its return value each frame, so its state
    /// carries between calls.
    /// </summary>
    private bool m_brakeRelease;
    private float m_motorSlip;
    private float m_brakeSlip;
    private float m_frontMotorSlip;
    private float m_frontBrakeSlip;
    private float m_rearMotorSlip;
    private float m_rearBrakeSlip;
    private float m_steerL;
    private float m_steerR;
    /// <summary>
    /// Written in FixedUpdate and read by CalculateSteerAngles in Update, so steering uses the
    /// clamp from the latest physics step.
    /// </summary>
    private float m_steerAngleMax;
    float m_maxRollAngle = 45;

    [NonSerialized]
    public static bool carBoost = false;
    public GameObject leftskidmark1;
    public GameObject rightskidmark1;
    public GameObject leftskidmark2;
    public GameObject rightskidmark2;
    public GameObject leftboost;
    public GameObject rightboost;
    public GameObject boostSound;
    [NonSerialized]
    public static int random;
    public GameObject leftBoostFire;
    public GameObject rightBoostFire;

    public GameObject left_BoostFire;
    public GameObject right_BoostFire;
    public GameObject left_Boost;
    public GameObject right_Boost;
    public int carSpeed;
    public Texture darkcolor;
    public Texture lightcolor;

    /// <summary>
    /// Chooses which set of boost effects FixedUpdate turns on (0 to 3). Any other value changes no
    /// effects but still applies the boost limits.
    /// </summary>
    [NonSerialized]
    public static int switchCounter;
    [NonSerialized]
    public static bool nitroboost = false;
    CamSmoothFollow CamSmooth_Script;
    [NonSerialized]
    public static bool groundhit = false;
    shakerJS shakeCam;
    public bool stopShake;

    [NonSerialized]
    public static bool skip = false;

    /// <summary>
    /// ApplyEnabled skips null wheels, so a car with a missing wheel slot can still be enabled.
    /// </summary>
    public void OnEnable()
    {
        ApplyEnabled(WheelFL, true);
        ApplyEnabled(WheelFR, true);
        ApplyEnabled(WheelRL, true);
        ApplyEnabled(WheelRR, true);
    }

    public void OnDisable()
    {
        ApplyEnabled(WheelFL, false);
        ApplyEnabled(WheelFR, false);
        ApplyEnabled(WheelRL, false);
        ApplyEnabled(WheelRR, false);
    }

    public void Start()
    {
        maxSpeed = PlayerPrefs.GetInt("maxSpeed");
        motorMax = PlayerPrefs.GetInt("carAcceleration");
        // Static fields outlive scene reloads, so every shared flag is cleared here before a run
        // starts.
        upperRange = lowerRange = 0;
        carBoost = false;
        groundhit = false;
        switchCounter = 0;
        nitroboost = false;
        stopShake = false;

        skip = false;
        switch_Cam = false;
        max_Health = 100;
        currentHealth = max_Health;
        lastPosition = transform.position;
        if (Camera.main)
        {
            // Both camera components are looked up only when a main camera exists.
            CamSmooth_Script = (CamSmoothFollow)Camera.main.GetComponent(typeof(CamSmoothFollow));
            shakeCam = (shakerJS)Camera.main.GetComponent(typeof(shakerJS));
        }
        // localPosition is in the parent's unscaled space, so each axis is multiplied by the car's
        // local scale.
        if (CenterOfMass)
            rigidbody.centerOfMass = new Vector3(CenterOfMass.localPosition.x * transform.localScale.x,
                                                 CenterOfMass.localPosition.y * transform.localScale.y,
                                                 CenterOfMass.localPosition.z * transform.localScale.z);

        WheelCollider collider = WheelFL.GetComponent(typeof(WheelCollider)) as WheelCollider;

        // Offset from the front-left wheel's position to the centre of mass, in the car's local
        // space.
        Vector3 localWheelOffset = rigidbody.centerOfMass - transform.InverseTransformPoint(collider.transform.position);

        // d is the vertical distance from the centre of mass down to the tyre bottom at half
        // suspension travel; w is the lateral distance to the wheel.
        float d = Mathf.Abs((localWheelOffset.y + collider.radius + collider.suspensionDistance / 2) * transform.localScale.y);
        float w = Mathf.Abs(localWheelOffset.x * transform.localScale.x);

        // Tilt at which the centre of mass lines up over the wheel, e.g. w 0.8 and d 0.8 give
        // atan2 = 45°.
        m_maxRollAngle = Mathf.Atan2(w, d) * Mathf.Rad2Deg;

        rigidbody.maxAngularVelocity = 10;
        rigidbody.useConeFriction = false;

        // Pushes the parameters once so RecalculateStuff works from current values. FixedUpdate
        // still re-applies the common parameters every step.
        if (optimized)
        {
            ApplyCommonParameters(WheelFL);
            ApplyCommonParameters(WheelFR);
            ApplyCommonParameters(WheelRL);
            ApplyCommonParameters(WheelRR);
            WheelFL.RecalculateStuff();
            WheelFR.RecalculateStuff();
            WheelRL.RecalculateStuff();
            WheelRR.RecalculateStuff();
        }
		// The PlayerPrefs string is compared with "True" exactly. This overrides the inspector
		// steerMax, and every boost-off handler repeats it.
		if(PlayerPrefs.GetString("tiltControl") == "True")
			steerMax = 25;
		else
			steerMax = 50;
    }

    public void FixedUpdate()
    {
        // Runs on every physics step while the flags hold, so the Invoke calls below pile up. Each
        // off handler later clears the remaining ones with CancelInvoke.
        if (carBoost && !groundhit)
        {
            if (boostOnce && ReferenceEquals(this, null))
            {
                rigidbody.AddForce(transform.forward * 5000, ForceMode.Acceleration);
            }
            // Lower drag and an 80 limit for both motorMax and maxSpeed while boosting.
            frictionDrag = 6;
            airDrag = 4;
            motorMax = 80;
            maxSpeed = 80;
            boostSound.SetActive(true);

            if (switchCounter == 0)
            {
                leftskidmark1.SetActive(true);
                rightskidmark1.SetActive(true);
                left_Boost.SetActive(false);
                right_Boost.SetActive(false);
                leftboost.SetActive(true);
                rightboost.SetActive(true);
                // After 3 s, changematerial darkens the skid textures; after 10 s, boosterOff ends
                // the boost.
                Invoke("changematerial", 3);
                Invoke("boosterOff", 10);

            }
            else if (switchCounter == 1)
            {
                leftskidmark1.SetActive(false);
                rightskidmark1.SetActive(false);
                leftskidmark2.SetActive(true);
                rightskidmark2.SetActive(true);
                leftboost.SetActive(false);
                rightboost.SetActive(false);
                leftBoostFire.SetActive(true);
                rightBoostFire.SetActive(true);
                Invoke("booster2Off", 10);
            }
            else if (switchCounter == 2)
            {
                leftskidmark2.SetActive(false);
                rightskidmark2.SetActive(false);
                leftskidmark1.SetActive(true);
                rightskidmark1.SetActive(true);
                leftBoostFire.SetActive(false);
                rightBoostFire.SetActive(false);
                left_BoostFire.SetActive(true);
                right_BoostFire.SetActive(true);
                Invoke("changematerial", 3);
                Invoke("booster3Off", 10);
            }
            else if (switchCounter == 3)
            {
                leftskidmark1.SetActive(true);
                rightskidmark1.SetActive(true);
                left_BoostFire.SetActive(false);
                right_BoostFire.SetActive(false);
                left_Boost.SetActive(true);
                right_Boost.SetActive(true);
                Invoke("changematerial", 3);
                Invoke("booster4Off", 10);
            }
        }
        // Parameters are re-sent every step so that value changes, including those made by the
        // boost handlers, reach the wheels at once.
        ApplyCommonParameters(WheelFL);
        ApplyCommonParameters(WheelFR);
        ApplyCommonParameters(WheelRL);
        ApplyCommonParameters(WheelRR);
        ApplyFrontParameters(WheelFL);
        ApplyFrontParameters(WheelFR);
        ApplyRearParameters(WheelRL);
        ApplyRearParameters(WheelRR);

        // Target slip is input times motorMax, e.g. 0.5 × 40 = 20. Gear 0 removes it and a
        // negative gear flips its sign.
        m_motorSlip = motorInput * motorMax;
        m_brakeSlip = brakeInput * brakeMax;

        if (gearInput == 0)
            m_motorSlip = 0;
        else if (gearInput < 0)
            m_motorSlip = -m_motorSlip;

        if (serviceMode)
        {
            m_frontMotorSlip = m_motorSlip;
            m_rearMotorSlip = m_motorSlip;
        }
        else if (motorBalance >= .5f)
        {
            m_frontMotorSlip = m_motorSlip * (1f - motorBalance) * 2;
            m_rearMotorSlip = m_motorSlip;
        }
        else
        {
            m_frontMotorSlip = m_motorSlip;
            m_rearMotorSlip = m_motorSlip * motorBalance * 2;
        }

        // Brake slip uses the same split, driven by brakeBalance.
        if (serviceMode)
        {
            m_frontBrakeSlip = m_brakeSlip;
            m_rearBrakeSlip = m_brakeSlip;
        }
        else if (brakeBalance >= .5f)
        {
            m_frontBrakeSlip = m_brakeSlip * (1f - brakeBalance) * 2;
            m_rearBrakeSlip = m_brakeSlip;
        }
        else
        {
            m_frontBrakeSlip = m_brakeSlip;
            m_rearBrakeSlip = m_brakeSlip * brakeBalance * 2;
        }

        // Only the rear wheels receive the handbrake.
        ApplyTraction(WheelFL, m_frontMotorSlip, m_frontBrakeSlip, 0);
        ApplyTraction(WheelFR, m_frontMotorSlip, m_frontBrakeSlip, 0);
        ApplyTraction(WheelRL, m_rearMotorSlip, m_rearBrakeSlip, handbrakeInput);
        ApplyTraction(WheelRR, m_rearMotorSlip, m_rearBrakeSlip, handbrakeInput);

        float optimalAngle, sidewaysForward;

        // Above the sideways peak slip, the steer limit is 90 − acos(peak/speed). For example,
        // peak 2 and forward speed 4 give 90 − 60 = 30°. At or below the peak, steerMax applies.
        if (autoSteerLevel > 0)
        {
            optimalAngle = WheelFL.getSidewaysPeakSlip();
            sidewaysForward = Mathf.Abs(transform.InverseTransformDirection(rigidbody.velocity).z * autoSteerLevel);

            if (sidewaysForward > optimalAngle)
                m_steerAngleMax = 90 - (Mathf.Acos(optimalAngle / sidewaysForward) * Mathf.Rad2Deg);
            else
                m_steerAngleMax = steerMax;
        }
        else
            m_steerAngleMax = steerMax;
        // Uses the angles from the last CalculateSteerAngles call in Update.
        WheelFL.getWheelCollider().steerAngle = m_steerL;
        WheelFR.getWheelCollider().steerAngle = m_steerR;
        if (!serviceMode)
        {
            float dragCoefficient, dragAndFrictionCoefficient;
            Vector3 dragAndFriction, drag;

            // Quadratic drag −k·v·|v| plus linear drag −k·frictionDrag·v. With airDrag 6.6, k =
            // 4.257, so at 10 m/s the quadratic part is about 426 N and the linear part
            // (frictionDrag 30) about 1277 N.
            dragCoefficient = 0.5f * airDrag * 1.29f;
            dragAndFrictionCoefficient = frictionDrag * dragCoefficient;

            drag = (-dragCoefficient) * rigidbody.velocity * rigidbody.velocity.magnitude;
            dragAndFriction = (-dragAndFrictionCoefficient) * rigidbody.velocity;

            rigidbody.AddForce(drag + dragAndFriction);
        }
        if (AntiRollFront)
            AntiRollFront.AntiRollFactor = antiRollLevel;
        if (AntiRollRear)
            AntiRollRear.AntiRollFactor = antiRollLevel;
    }

    public void Update()
    {
        // Adds frame-to-frame displacement, so teleports are counted as distance too.
        distanceTravelled += Vector3.Distance(transform.position, lastPosition);
        lastPosition = transform.position;
        // Mirrors the current speed limit, not the measured speed.
        carSpeed = maxSpeed;
        if (readUserInput)
            m_brakeRelease = CarMain.SendInput(this, reverseRequiresStop, m_brakeRelease);
        CalculateSteerAngles();
        // The impulse is added in Update, once per rendered frame rather than once per physics
        // step.
        if (nitroboost)
        {
            rigidbody.AddForce(transform.forward * 30, ForceMode.Impulse);
        }
    }

    public string getGear()
    {
        if (gearInput < 0)
            return "R";
        if (gearInput > 0)
            return "D";
        return "N";
    }

    public float getMotor()
    {
        return motorInput;
    }

    public float getBrake()
    {
        return brakeInput;
    }

    public float getHandBrake()
    {
        return handbrakeInput;
    }

    public float getSteerL()
    {
        return m_steerL;
    }

    public float getSteerR()
    {
        return m_steerR;
    }

    /// <summary>
    /// Value computed once in Start from wheel geometry.
    /// </summary>
    public float getMaxRollAngle()
    {
        return m_maxRollAngle;
    }

    public void ApplyEnabled(CarWheel Wheel, bool enable)
    {
        if (Wheel != null)
            Wheel.enabled = enable;
    }

    public void ApplyCommonParameters(CarWheel Wheel)
    {
        Wheel.ForwardWheelFriction = ForwardWheelFriction;
        Wheel.SidewaysWheelFriction = SidewaysWheelFriction;
        Wheel.brakeForceFactor = brakeForceFactor;
        Wheel.motorForceFactor = motorForceFactor;
        Wheel.performancePeak = motorPerformancePeak;
        Wheel.sidewaysDriftFriction = sidewaysDriftFriction;
        Wheel.staticFrictionMax = staticFrictionMax;
        Wheel.serviceMode = serviceMode;
        Wheel.optimized = optimized;
    }

    public void ApplyFrontParameters(CarWheel Wheel)
    {
        Wheel.sidewaysForceFactor = frontSidewaysGrip;
    }

    public void ApplyRearParameters(CarWheel Wheel)
    {
        Wheel.sidewaysForceFactor = rearSidewaysGrip;
    }

    /// <summary>
    /// On the ground, the motor slip is the gap between the target speed (m) and the wheel's speed
    /// along its steered heading relative to the surface. Above the limit it is scaled down; in the
    /// air the raw slip is passed through. The brake slip gains a handbrake floor, rolling friction
    /// and an airborne spin brake.
    /// </summary>
    public void ApplyTraction(CarWheel Wheel, float motorSlip, float brakeSlip, float handBrakeInput)
    {
        float optimalSlip = Wheel.getForwardPeakSlip();
        float maxSlip = Wheel.getForwardMaxSlip();

        WheelHit collidingWheel = new WheelHit();

        float t, m = Mathf.Abs(motorSlip);

        if (Wheel.getWheelCollider().GetGroundHit(out collidingWheel))
        {
            // Every wheel toggles the same Shadow, so the last wheel processed in the step (RR)
            // decides its final state.
            Shadow.SetActive(true);

            Quaternion rotation = Quaternion.AngleAxis(Wheel.getWheelCollider().steerAngle, Wheel.transform.up);
            Vector3 sidewaysNormal = rotation * Wheel.transform.forward;
            Vector3 colliderRelativeVelocity = rigidbody.GetPointVelocity(collidingWheel.point);

            // Subtracts the velocity of a moving surface so speed is measured relative to it.
            if (collidingWheel.collider.attachedRigidbody)
                colliderRelativeVelocity -= collidingWheel.collider.attachedRigidbody.GetPointVelocity(collidingWheel.point);

            float currentSpeed = Mathf.Abs(Vector3.Dot(colliderRelativeVelocity, sidewaysNormal));

            // Example: m 20, speed 5, peak 3 gives t = 15, which autoMotorMax caps to 3. A
            // negative difference gives 0.
            if (currentSpeed + optimalSlip <= motorMax)
            {
                t = m - currentSpeed;

                if (!(t >= 0))
                    t = 0;
                else if (autoMotorMax)
                    if (t > optimalSlip)
                        t = optimalSlip;
            }
            else
            {
                float p;
                // Example with tractionV3: peak 3, motorMax 20, maxSpeed 40 and speed 28.5 give
                // InverseLerp(17, 40, 28.5) = 0.5, so p = 1.5. The slip fades to 0 at maxSpeed.
                if (tractionV3)
                    p = Mathf.Lerp(optimalSlip, 0, Mathf.InverseLerp(motorMax - optimalSlip, maxSpeed, currentSpeed));
                else
                    p = optimalSlip;

                t = motorMax > 0 ? p * m / motorMax : 0;
            }

            // Magnitudes were used above, so the reverse sign is put back here.
            if (motorSlip < 0)
                t = -t;
        }
        else
        {
            t = motorSlip;

            Shadow.SetActive(false);
        }

        if (autoBrakeMax)
            if (brakeSlip > optimalSlip)
                brakeSlip = optimalSlip;
        // Handbrake input 1 forces at least the wheel's maximum forward slip.
        brakeSlip = Mathf.Max(brakeSlip, handBrakeInput * maxSlip);

        // With no throttle a small rolling resistance is added, divided by brakeForceFactor so its
        // force stays the same whatever that factor is.
        if (motorInput == 0)
            brakeSlip += rollingFrictionSlip / brakeForceFactor;

        // In the air the brake grows with the square of wheel spin, which slows free-spinning
        // wheels.
        if (!Wheel.getWheelCollider().GetGroundHit(out collidingWheel))
        {
            float wheelSpinner = Wheel.getWheelCollider().rpm * Mathf.Deg2Rad;
            brakeSlip += wheelSpinner * wheelSpinner * 0.0008f / brakeForceFactor;
        }

        Wheel.motorInput = t;
        Wheel.brakeInput = brakeSlip;
        // Runs for each wheel, so these flag changes can happen up to four times per step.
        if (Wheel.getWheelCollider().GetGroundHit(out collidingWheel))
        {
            if (collidingWheel.collider.tag.Equals("Ground"))
            {

                // Landing on "Ground" without a boost shakes the camera. With a boost, landing
                // ends carBoost while the pending Invoke handlers still fire later.
                if (!carBoost)
                {
                    groundhit = true;
                    if (!stopShake)
                    {
                        shakeCam.enabled = true;
                        shakeCam.shake = 1;
                        if (camScript.counter == 2)
                        {
                            shakeCam.shakeAmount = 0.005f;
                        }
                        else
                            shakeCam.shakeAmount = -0.15f;
                    }
                }
                else
                {
                    groundhit = true;
                    carBoost = false;
                }
            }
            else
            {
                // On any other collider, the shake stops and, when not boosting, normal drag, full
                // throttle and the PlayerPrefs limits are re-applied on every step.
                groundhit = false;
                shakeCam.enabled = false;
                shakeCam.shake = 0;
                if (!carBoost)
                {

                    frictionDrag = 12;
                    airDrag = 10;
                    motorInput = 1;
                    motorMax = PlayerPrefs.GetInt("carAcceleration");
                    CarMain.forwardValue = 1;
                    maxSpeed = PlayerPrefs.GetInt("maxSpeed");
                }

            }
        }
    }

    /// <summary>
    /// The inner front wheel takes steerMax × input, clamped to m_steerAngleMax. The other wheel
    /// gets atan(1 / (tan(90 − angle) + track/wheelbase)). wheelDistance1 is FL–FR and
    /// wheelDistance2 is FR–RR. Example: 30°, track 1.5, wheelbase 2.5 give atan(1 / (1.732 + 0.6))
    /// ≈ 23.2°.
    /// </summary>
    public void CalculateSteerAngles()
    {
        float wideAngle, narrowAngle;

        float wheelDistance1, wheelDistance2;
        wheelDistance1 = (WheelFL.transform.position - WheelFR.transform.position).magnitude;
        wheelDistance2 = (WheelFR.transform.position - WheelRR.transform.position).magnitude;



        float value = steerInput;
        if (value > upperRange)
        {
            m_steerR = steerMax * steerInput;
            if (m_steerR > m_steerAngleMax)
                m_steerR = m_steerAngleMax;

            narrowAngle = m_steerR;

            wideAngle = Mathf.Rad2Deg * Mathf.Atan((1f / (Mathf.Tan((90 - narrowAngle) * Mathf.Deg2Rad) + (wheelDistance1 / wheelDistance2))));

            m_steerL = wideAngle;
        }
        else if (value < lowerRange)
        {
            // Mirror case for negative input; angles are negative and the clamp uses
            // −m_steerAngleMax.
            m_steerL = steerMax * steerInput;
            if (m_steerL < -m_steerAngleMax)
                m_steerL = -m_steerAngleMax;

            narrowAngle = m_steerL;

            wideAngle = -Mathf.Rad2Deg * Mathf.Atan(1f / (Mathf.Tan((90 + narrowAngle) * Mathf.Deg2Rad) + (wheelDistance1 / wheelDistance2)));

            m_steerR = wideAngle;
        }
        else
        {
            m_steerL = 0;
            m_steerR = 0;

        }
    }

    #region CarBoost

    /// <summary>
    /// Ends the switchCounter 0 boost: hides its effects, resets the skid texture and restores
    /// normal drag and the PlayerPrefs limits.
    /// </summary>
    public void boosterOff()
    {
        boostOnce = true;
        leftskidmark1.SetActive(false);
        rightskidmark1.SetActive(false);
        leftboost.SetActive(false);
        rightboost.SetActive(false);
        boostSound.SetActive(false);
        carBoost = false;
		if(PlayerPrefs.GetString("tiltControl") == "True")
			steerMax = 25;
		else
			steerMax = 50;
        leftskidmark1.renderer.material.mainTexture = lightcolor;
        rightskidmark1.renderer.material.mainTexture = lightcolor;
        frictionDrag = 12;
        airDrag = 10;
        motorInput = 1;
        motorMax = PlayerPrefs.GetInt("carAcceleration");
        CarMain.forwardValue = 1;
        maxSpeed = PlayerPrefs.GetInt("maxSpeed");
        // Removes the extra boosterOff calls queued while FixedUpdate repeated the boost block.
        CancelInvoke("boosterOff");
    }

    /// <summary>
    /// Ends the switchCounter 1 boost; unlike the others it leaves the skid textures unchanged.
    /// </summary>
    public void booster2Off()
    {
		if(PlayerPrefs.GetString("tiltControl") == "True")
			steerMax = 25;
		else
			steerMax = 50;
        leftskidmark2.SetActive(false);
        rightskidmark2.SetActive(false);
        leftBoostFire.SetActive(false);
        rightBoostFire.SetActive(false);
        boostSound.SetActive(false);
        carBoost = false;
        frictionDrag = 12;
        airDrag = 10;
        motorInput = 1;
        motorMax = PlayerPrefs.GetInt("carAcceleration");
        CarMain.forwardValue = 1;
        maxSpeed = PlayerPrefs.GetInt("maxSpeed");
        CancelInvoke("booster2Off");
    }

    /// <summary>
    /// Ends the switchCounter 2 boost with the same restore steps.
    /// </summary>
    public void booster3Off()
    {
		if(PlayerPrefs.GetString("tiltControl") == "True")
			steerMax = 25;
		else
			steerMax = 50;
        leftskidmark1.SetActive(false);
        rightskidmark1.SetActive(false);
        left_BoostFire.SetActive(false);
        right_BoostFire.SetActive(false);
        boostSound.SetActive(false);
        carBoost = false;
        leftskidmark1.renderer.material.mainTexture = lightcolor;
        rightskidmark1.renderer.material.mainTexture = lightcolor;
        frictionDrag = 12;
        airDrag = 10;
        motorInput = 1;
        motorMax = PlayerPrefs.GetInt("carAcceleration");
        CarMain.forwardValue = 1;
        maxSpeed = PlayerPrefs.GetInt("maxSpeed");
        CancelInvoke("booster3Off");
    }

    /// <summary>
    /// Ends the switchCounter 3 boost with the same restore steps.
    /// </summary>
    public void booster4Off()
    {
		if(PlayerPrefs.GetString("tiltControl") == "True")
			steerMax = 25;
		else
			steerMax = 50;
        leftskidmark1.SetActive(false);
        rightskidmark1.SetActive(false);
        left_Boost.SetActive(false);
        right_Boost.SetActive(false);
        boostSound.SetActive(false);
        carBoost = false;
        leftskidmark1.renderer.material.mainTexture = lightcolor;
        rightskidmark1.renderer.material.mainTexture = lightcolor;
        frictionDrag = 12;
        airDrag = 10;
        motorInput = 1;
        motorMax = PlayerPrefs.GetInt("carAcceleration");
        CarMain.forwardValue = 1;
        maxSpeed = PlayerPrefs.GetInt("maxSpeed");
        CancelInvoke("booster4Off");

    }

    /// <summary>
    /// Acts only while still boosting; the first call that succeeds cancels the other queued calls.
    /// If carBoost is already false, nothing changes and the queued calls still fire.
    /// </summary>
    public void changematerial()
    {
        if (carBoost)
        {
            leftskidmark1.renderer.material.mainTexture = darkcolor;
            rightskidmark1.renderer.material.mainTexture = darkcolor;
            CancelInvoke("changematerial");
        }
    }
    #endregion
    #region nitro
    /// <summary>
    /// Setting nitroboost makes Update push the car forward every frame. The limits rise to 100 and
    /// the follow camera moves higher and farther back. Calling it again queues another off call,
    /// which the first off call cancels.
    /// </summary>
    public void nitroBoost()
    {
        nitroboost = true;
        frictionDrag = 6;
        airDrag = 4;
        motorMax = 100;
        maxSpeed = 100;
        leftBoostFire.SetActive(true);
        rightBoostFire.SetActive(true);
        CamSmooth_Script.height = 5;
        CamSmooth_Script.distance = 8;
        CamSmooth_Script.targetHeightRatio = 0.32f;
        Invoke("boosternitroOff", 10);

    }

    /// <summary>
    /// Puts the camera height, distance and height ratio back to their normal values and restores
    /// the drag and PlayerPrefs limits.
    /// </summary>
    public void boosternitroOff()
    {
		if(PlayerPrefs.GetString("tiltControl") == "True")
			steerMax = 25;
		else
			steerMax = 50;
        nitroboost = false;
        CamSmooth_Script.height = 1.7f;
        CamSmooth_Script.distance = 5;
        CamSmooth_Script.targetHeightRatio = .5f;
        leftBoostFire.SetActive(false);
        rightBoostFire.SetActive(false);
        frictionDrag = 12;
        airDrag = 10;
        motorInput = 1;
        motorMax = PlayerPrefs.GetInt("carAcceleration");
        CarMain.forwardValue = 1;
        maxSpeed = PlayerPrefs.GetInt("maxSpeed");
        CancelInvoke("boosternitroOff");
    }


    #endregion
    #region health
    /// <summary>
    /// Start resets max_Health to 100 and sets currentHealth to it.
    /// </summary>
    public float max_Health = 100;
    public GameObject healthbar;
    public float currentHealth;
    public float myHealth;
    public float distanceTravelled;
    private Vector3 lastPosition;
    public bool switch_Cam;
    public GameObject Shadow;
    /// <summary>
    /// Set by boosterOff.
    /// </summary>
    public bool boostOnce = false;
    
    /// <summary>
    /// Copies myHealth into the bar's x scale, but only while that scale is above 0; once it
    /// reaches 0 it stays there.
    /// </summary>
    public void Health()
    {
        if (healthbar.transform.localScale.x > 0)
            healthbar.transform.localScale = new Vector3(myHealth, healthbar.transform.localScale.y, healthbar.transform.localScale.z);
    }
    #endregion

    public void Main()
    {

    }
}
