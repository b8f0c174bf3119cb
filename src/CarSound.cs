/*
 * The player car's engine sound. currentGear follows CarControl's gear and the speed: -1 in
 * reverse, 0 in neutral, 1 and up forward, one gear for every gearSpeed m/s. The pitch climbs
 * through each gear and is at its highest while rampjump is set (the wheels spin free in the air
 * after a ramp). The engine plays from the car's Audio child while that is active.
 */
using UnityEngine;

public class CarSound : MonoBehaviour
{
	public int currentGear;
	public bool rampjump;
	public float gearSpeed = 8;
	public int gears = 5;

	CarControl m_car;
	AudioSource m_engine;

	void Start ()
	{
		m_car = GetComponent<CarControl>();
		m_engine = transform.FindChild("Audio").audio;
	}

	void Update ()
	{
		float speed = Vector3.Dot(rigidbody.velocity, transform.forward);
		if (m_car.gearInput < 0)
			currentGear = -1;
		else if (m_car.gearInput == 0)
			currentGear = 0;
		else
			currentGear = Mathf.Clamp(1 + (int)(Mathf.Max(0, speed) / gearSpeed), 1, gears);

		float revs = currentGear > 0 ? Mathf.Repeat(speed, gearSpeed) / gearSpeed : Mathf.Clamp01(Mathf.Abs(speed) / gearSpeed);
		if (rampjump)
			revs = 1;
		m_engine.pitch = 0.6f + revs;
		if (!m_engine.isPlaying)
			m_engine.Play();
	}
}
