/*
 * Orbits the object around RotationCenter's vertical world axis at speed degrees per second.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {
    
    public Transform RotationCenter;
    public float speed=5;

	// Update is called once per frame
	void Update () {
        transform.RotateAround(RotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}
