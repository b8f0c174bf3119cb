/*
 * Sits on each main camera and shows one of its views (camera scripts on the same camera) at a
 * time. counter names the view that Next shows; Next and SwitchTo leave it on the view after the
 * one shown, and levelCam shows the view counter names (the finish view). While slowMotion is set
 * (the wreck's slow motion) the camera shakes.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public MonoBehaviour[] views;
	public int counter;
	public bool slowMotion;

	shakerJS m_shaker;

	void Start ()
	{
		m_shaker = GetComponent<shakerJS>();
		Next();
	}

	public void Next ()
	{
		if (counter >= views.Length)
			counter = 0;
		SwitchTo(counter);
	}

	public void SwitchTo (int view)
	{
		for (int i = 0; i < views.Length; i++)
			views[i].enabled = i == view;
		counter = view + 1;
	}

	public void levelCam ()
	{
		SwitchTo(counter);
	}

	void Update ()
	{
		if (slowMotion && m_shaker)
		{
			m_shaker.enabled = true;
			m_shaker.shake = 1;
		}
	}
}
