/*
 * Orbits the camera around target using the mouse: yaw and pitch build up from the mouse axes,
 * pitch is clamped, and the camera sits distance units behind target along that rotation.
 */
using UnityEngine;

// THE DEMO SCRIPT FOR ORBIT CAMERA

[AddComponentMenu("Camera-Control/Mouse Orbit")]
[System.Serializable] public class CamMouseOrbit : MonoBehaviour {
	
	public Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;	
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	
	private float x = 0.0f;
	private float y = 0.0f;
	
	
	// Use this for initialization
	public void Start () {
		
		// Starting from the current orientation keeps the camera from jumping on the first frame.
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
	
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	// Update is called once per frame
	public void LateUpdate () {
		
		if (target) {
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;		
			
			y = ClampAngle (y, yMinLimit, yMaxLimit);
			
			Quaternion rotation = Quaternion.Euler(y, x, 0);
			
			Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
			
			transform.rotation = rotation;
			transform.position = position;
			
			// A scroll changes the distance from the next frame, clamped to 30–90; without one the
			// configured distance stays.
			if (Input.GetAxis("Mouse ScrollWheel") != 0)
				distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * 5, 30, 90);
		}
	}

	
	
	/// <summary>
	/// Wraps by 360 only once before clamping: -370 becomes -10, which stays inside -20 to 80.
	/// </summary>
	static public float ClampAngle (float angle, float min, float max) {
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	public void Main(){}
}
