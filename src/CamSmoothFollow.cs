/*
 * Follows the player's car from distance behind and height above, looking at targetHeightRatio of
 * that height above the car. With followVelocity it stays behind the direction of travel instead
 * of the car's heading; while ispause is set it stays where it is.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour
{
	public float distance = 5;
	public float height = 1.7f;
	public float targetHeightRatio = 0.5f;
	public float damping = 3;
	public bool followVelocity;
	public bool ispause;

	Transform m_target;

	void Start ()
	{
		m_target = GameObject.FindGameObjectWithTag("playerControl").transform;
	}

	void LateUpdate ()
	{
		if (ispause || !m_target)
			return;

		Vector3 direction = m_target.forward;
		if (followVelocity && m_target.rigidbody && m_target.rigidbody.velocity.magnitude > 1)
			direction = m_target.rigidbody.velocity;
		direction.y = 0;
		direction = direction.normalized;

		Vector3 wanted = m_target.position - direction * distance + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
		transform.LookAt(m_target.position + Vector3.up * height * targetHeightRatio);
	}
}
