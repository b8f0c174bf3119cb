/*
 * Cycles through an array of fixed cameras, where index -1 means none is active. Start disables
 * all of them, Next steps the index forward and wraps back to -1 after the last, and Update keeps
 * the current camera's enabled flag matching showFixedCams. Start also disables a CamFreeView on
 * DriverFront and records its local angles for getDriverViewAngles.
 */
using UnityEngine;

[System.Serializable] public class CarCameras: MonoBehaviour {
	public bool showFixedCams = false;
	public int startupFixedCam = 0;
	
	public Camera[] FixedCameras;
	public Transform CameraLookAtPoint;
	public Transform DriverFront;
	
	// Common 
	public float viewDistance = 10.0f;
	public float viewHeight = 3.5f;
	public float viewDamping = 3.0f;
	public float viewMinDistance = 3.8f;
	public float viewMinHeight = 0;

	
	// Helper variables
	private int m_currentFixedCam = 0;
	private Vector3 m_DriverViewAngles;

	public virtual Vector3 getDriverViewAngles() {
		return m_DriverViewAngles;
	}




	public virtual void Start() {
		m_currentFixedCam = startupFixedCam;
		// A start index past the end means no fixed camera; a negative one is likewise treated as
		// none by Next and Update.
		if (m_currentFixedCam >= FixedCameras.Length)
			m_currentFixedCam = -1;
		for (int i = 0; i < FixedCameras.Length; i++) 
			FixedCameras[i].enabled = false;	
		
		if (DriverFront) {
			CamFreeView camFree = DriverFront.GetComponent(typeof(CamFreeView)) as CamFreeView;
			if (camFree)
				camFree.enabled = false;
			m_DriverViewAngles = DriverFront.localEulerAngles;
		}
			
	}

	public virtual void Next() {
		if (FixedCameras.Length == 0)
			return;
	
		if (m_currentFixedCam >= 0) {
            // Example with three cameras: 0 → 1 → 2 → -1 → 0.
            FixedCameras[m_currentFixedCam++].enabled = false;			
			if (m_currentFixedCam < FixedCameras.Length)
                FixedCameras[m_currentFixedCam].enabled = showFixedCams;
            else
				m_currentFixedCam = -1;			
		} else {
			m_currentFixedCam = 0;
            FixedCameras[m_currentFixedCam].enabled = showFixedCams;
		}
	}

	public virtual void Update() {
		if (m_currentFixedCam >= 0) {
			if (showFixedCams && !FixedCameras[m_currentFixedCam].enabled) {
                FixedCameras[m_currentFixedCam].enabled = true;
			}
			if (!showFixedCams && FixedCameras[m_currentFixedCam].enabled) {
                FixedCameras[m_currentFixedCam].enabled = false;
			}
		}
	}
}
