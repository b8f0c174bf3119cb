/*
 * An anti-roll bar between the two wheels of one axle: it pushes the wheel that travels less down
 * and the other up, in proportion to the difference of their suspension travel, so the body rolls
 * less. CarControl sets AntiRollFactor on every physics step.
 */
using UnityEngine;

public class CarAntiRollBar : MonoBehaviour
{
	public WheelCollider WheelL;
	public WheelCollider WheelR;
	public float AntiRoll = 5000;
	public float AntiRollFactor = 1;

	void FixedUpdate ()
	{
		WheelHit hit;
		bool groundedL = WheelL.GetGroundHit(out hit);
		float travelL = groundedL ? Travel(WheelL, hit) : 1;
		bool groundedR = WheelR.GetGroundHit(out hit);
		float travelR = groundedR ? Travel(WheelR, hit) : 1;

		float force = (travelL - travelR) * AntiRoll * AntiRollFactor;
		if (groundedL)
			rigidbody.AddForceAtPosition(WheelL.transform.up * -force, WheelL.transform.position);
		if (groundedR)
			rigidbody.AddForceAtPosition(WheelR.transform.up * force, WheelR.transform.position);
	}

	/// <summary>
	/// 0 with the suspension fully compressed, 1 fully extended.
	/// </summary>
	static float Travel (WheelCollider wheel, WheelHit hit)
	{
		return (-wheel.transform.InverseTransformPoint(hit.point).y - wheel.radius) / wheel.suspensionDistance;
	}
}
