/*
 * Lets the player drift a camera with the Sideways, Upwards and Forwards axes while it keeps
 * turning toward a target, and zooms with the scroll wheel. Input moves the goal values m_Pos and
 * m_fov, and each LateUpdate eases the transform and field of view toward them. Disabling restores
 * the starting field of view.
 */
using UnityEngine;

[System.Serializable] public class CamSmoothLookAt: MonoBehaviour {
	public Transform target;
	public float damping = 6.0f;
	public float minFov  = 10.0f;
	public float maxFov  = 60.0f;
	public float fovSensitivity = 20.0f;
	public float fovDamping = 4.0f;	
	public float moveSpeed = 2.0f;
	public float moveDamping = 5.0f;

	private Vector3 m_Pos;
	private float m_fov;
	private float m_savedFov;
	private Camera m_Camera = null;
	
	public virtual void Start() {
		m_Pos = transform.position;
		m_Camera = GetComponent(typeof(Camera)) as Camera;
		if (m_Camera) {
			m_fov = m_Camera.fieldOfView;
			m_savedFov = m_Camera.fieldOfView;
		}
		
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}

	public virtual void OnEnable() {
		m_Pos = transform.position;
		if (m_Camera) m_fov = m_Camera.fieldOfView;
	}

	public virtual void OnDisable() {
		if (m_Camera) m_Camera.fieldOfView = m_savedFov;
	}
	
	public virtual void LateUpdate () {
		if (!target)
			return;

		// center of the object
		Vector3 com;
		if (target.rigidbody)
			com = target.rigidbody.worldCenterOfMass;
		else
			com = target.position;


		float k = moveSpeed * Time.deltaTime;
		m_Pos += Input.GetAxis("Sideways") * transform.right * k;
		m_Pos += Input.GetAxis("Upwards") * transform.up * k;
		// Forward motion uses the view direction flattened to horizontal, so Forwards never
		// changes height even when the camera looks down.
		m_Pos += Input.GetAxis("Forwards") * 
			new Vector3(transform.forward.x,0,transform.forward.z).normalized * k;
		
		transform.position = Vector3.Lerp(
				transform.position, 
				m_Pos, 
				moveDamping * Time.deltaTime);
				
		Quaternion q = Quaternion.LookRotation(com - transform.position);
		transform.rotation = Quaternion.Slerp(
			transform.rotation, 
			q, 
			Time.deltaTime * damping);
				
		if (m_Camera) {
			// Example: a scroll of 0.1 with sensitivity 20 narrows the goal by 2 degrees, then the
			// goal is clamped to 10–60.
			m_fov -= Input.GetAxis("Mouse ScrollWheel") * fovSensitivity;
			m_fov = Mathf.Clamp(m_fov, minFov, maxFov);
			m_Camera.fieldOfView = Mathf.Lerp(
				m_Camera.fieldOfView, 
				m_fov,  
				fovDamping * Time.deltaTime);
		}		
	}	


}
