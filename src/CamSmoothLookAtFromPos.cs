/*
 * Keeps a camera turning smoothly toward a target's center of mass while placing it relative to an
 * anchor transform.
 */
using UnityEngine;

[System.Serializable] public class CamSmoothLookAtFromPos: MonoBehaviour {
	public Transform pos;
	public Transform target;
	public float damping = 6.0f;
	public float positionZ = -10f;
	public float positionY = 2f;
	
	public virtual void LateUpdate () {
		if (!target)
			return;

		// center of the object
		Vector3 com;
		if (target.rigidbody)
			com = target.rigidbody.worldCenterOfMass;
		else
			com = target.position;

		Quaternion q = Quaternion.LookRotation(com - transform.position);
		transform.rotation = Quaternion.Slerp(
			transform.rotation, 
			q, 
			Time.deltaTime * damping);
		
		if (pos) {			
			// Runs after the rotation and uses the new forward, so with positionZ -10 the camera
			// sits 10 units behind the anchor along its view line and 2 above.
			transform.position = pos.transform.position + (Vector3.up * positionY) + (transform.forward * positionZ);
		}
	}	


	public virtual void Start() {
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}


}
