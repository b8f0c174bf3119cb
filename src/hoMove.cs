/*
 * Moves its object along a path of points at speed (m/s), facing the way it goes. Reset puts it
 * back at the path's start and stops it, StartMove drives it on from where it is, and enabling
 * the component starts it (the player's car drives the run-out path at the finish).
 */
using UnityEngine;

public class hoMove : MonoBehaviour {

	public Transform[] waypoints;
	public float speed = 10;

	int nextPoint;
	bool moving;

	void OnEnable () {
		StartMove();
	}

	public void Reset () {
		moving = false;
		nextPoint = 0;
		if (waypoints.Length > 0)
			transform.position = waypoints[0].position;
	}

	public void StartMove () {
		moving = true;
	}

	void Update () {
		if (!moving || nextPoint >= waypoints.Length)
			return;
		Vector3 target = waypoints[nextPoint].position;
		if (target != transform.position)
			transform.rotation = Quaternion.LookRotation(target - transform.position);
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
		{
			nextPoint++;
			if (nextPoint >= waypoints.Length)
				moving = false;
		}
	}
}
