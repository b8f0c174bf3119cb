/*
 * Settings of a tyre's grip curve: the force grows with the slip (m/s) up to its peak, then falls
 * towards the sliding force at the maximum slip. CarWheel takes its slips and forces from here.
 */
using System;

[Serializable]
public class CarFrictionCurve
{
	public float peakSlip = 3;
	public float peakForce = 2500;
	public float maxSlip = 6;
	public float maxForce = 2000;

	/// <summary>The force the tyre gives at a slip: linear up to the peak, then towards the sliding force.</summary>
	public float Force (float slip)
	{
		slip = Math.Abs(slip);
		if (slip <= peakSlip)
			return peakSlip > 0 ? peakForce * slip / peakSlip : peakForce;
		if (slip >= maxSlip)
			return maxForce;
		return peakForce + (maxForce - peakForce) * (slip - peakSlip) / (maxSlip - peakSlip);
	}
}
