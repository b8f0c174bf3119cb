/*
 * Copies the position and rotation of Pos every LateUpdate, which pins the camera to that
 * transform after the frame's movement.
 */
using UnityEngine;
//THE DEMO SCRIPT FOR SETING CAMERA POSITION

[System.Serializable] public class CamFixTo : MonoBehaviour {
	public Transform Pos;
	public void LateUpdate () {
		transform.position = Pos.transform.position;
		transform.rotation = Pos.transform.rotation;
	}
	
	public void Main(){}
}
