/*
 * While the left mouse button is held, places the object under the pointer at a fixed depth in
 * front of the main camera.
 */
using UnityEngine;

public class mouseFollowScript : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
       if(Input.GetMouseButton(0))
       {
               Vector3 screenPoint = Input.mousePosition;
               screenPoint.z = 12.0f; // set this to be the distance you want the object to be placed in front of the camera.
               this.transform.position = Camera.main.ScreenToWorldPoint(screenPoint);
       }
	}
}
