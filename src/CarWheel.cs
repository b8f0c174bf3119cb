/*
 * Sits beside a WheelCollider. CarControl pushes its tyre settings and the target slips (m/s) for
 * the motor and the brake on every physics step; FixedUpdate turns them into the collider's motor
 * and brake torque through the forward grip curve, and RecalculateStuff turns the sideways curve
 * into the collider's sideways grip. A disabled wheel neither drives nor brakes.
 */
using UnityEngine;

public class CarWheel : MonoBehaviour
{
	public CarFrictionCurve ForwardWheelFriction = new CarFrictionCurve();
	public CarFrictionCurve SidewaysWheelFriction = new CarFrictionCurve();
	public float motorForceFactor = 1;
	public float brakeForceFactor = 1;
	public float sidewaysForceFactor = 1;
	/// <summary>
	/// Share of the sideways peak force kept once the tyre slides past its maximum slip.
	/// </summary>
	public float sidewaysDriftFriction = 0.35f;
	/// <summary>
	/// Highest brake force that holds a wheel still at walking pace, whatever the brake slip.
	/// </summary>
	public float staticFrictionMax = 1500;
	/// <summary>
	/// Carried with CarControl's other tyre settings; this wheel's curves set its performance.
	/// </summary>
	public float performancePeak = 5;
	/// <summary>
	/// Service mode takes no drift: the sideways grip stays at its peak past the peak slip.
	/// </summary>
	public bool serviceMode;
	/// <summary>
	/// When set, the grip is recalculated only by RecalculateStuff calls, not on every step.
	/// </summary>
	public bool optimized;
	public float motorInput;
	public float brakeInput;

	WheelCollider m_wheel;

	public WheelCollider getWheelCollider ()
	{
		if (!m_wheel)
			m_wheel = GetComponent<WheelCollider>();
		return m_wheel;
	}

	public float getForwardPeakSlip ()
	{
		return ForwardWheelFriction.peakSlip;
	}

	public float getForwardMaxSlip ()
	{
		return ForwardWheelFriction.maxSlip;
	}

	public float getSidewaysPeakSlip ()
	{
		return SidewaysWheelFriction.peakSlip;
	}

	/// <summary>
	/// Writes the sideways curve, scaled by sidewaysForceFactor, into the collider's sideways grip.
	/// </summary>
	public void RecalculateStuff ()
	{
		WheelFrictionCurve grip = new WheelFrictionCurve();
		grip.extremumSlip = SidewaysWheelFriction.peakSlip;
		grip.extremumValue = SidewaysWheelFriction.peakForce;
		grip.asymptoteSlip = SidewaysWheelFriction.maxSlip;
		grip.asymptoteValue = serviceMode ? SidewaysWheelFriction.peakForce : SidewaysWheelFriction.peakForce * sidewaysDriftFriction;
		grip.stiffness = sidewaysForceFactor;
		getWheelCollider().sidewaysFriction = grip;
	}

	void FixedUpdate ()
	{
		if (!optimized)
			RecalculateStuff();
		WheelCollider wheel = getWheelCollider();
		float motor = ForwardWheelFriction.Force(motorInput) * motorForceFactor;
		float brake = ForwardWheelFriction.Force(brakeInput) * brakeForceFactor;
		if (Mathf.Abs(wheel.rpm) * wheel.radius * 2 * Mathf.PI / 60 < 1 && motorInput == 0)
			brake = Mathf.Max(brake, staticFrictionMax);
		wheel.motorTorque = (motorInput < 0 ? -motor : motor) * wheel.radius;
		wheel.brakeTorque = brake * wheel.radius;
	}

	void OnDisable ()
	{
		WheelCollider wheel = getWheelCollider();
		wheel.motorTorque = 0;
		wheel.brakeTorque = 0;
	}
}
