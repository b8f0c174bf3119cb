/*
 * A point of one of the opponents' waypoint chains; WayPoint and WayPoint2 are the two chains
 * (lanes), each with its own start. The first point of a chain to wake (the first built) is its
 * start. Each point has a trigger collider that moves an opponent on to the next point.
 */
using UnityEngine;

public class WayPointChain<T> : MonoBehaviour where T : WayPointChain<T>
{
	public static T start;
	public T next;
	/// <summary>
	/// Within this distance a car steers at the next point instead of this one.
	/// </summary>
	public float closeDistance = 10;

	void Awake ()
	{
		if (!start)
			start = (T)this;
	}

	public Vector3 CalculateTargetPosition (Vector3 position)
	{
		if (next && Vector3.Distance(position, transform.position) < closeDistance)
			return next.transform.position;
		return transform.position;
	}

	public Quaternion CalculateTargetRotation (Vector3 position)
	{
		return Quaternion.LookRotation(transform.position - position);
	}

	public Quaternion CalculateTargetRotation2 (Vector3 position)
	{
		return Quaternion.LookRotation((next ? next.transform.position : transform.position) - position);
	}
}
