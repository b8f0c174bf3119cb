/*
 * Spins the object each frame about every enabled axis, each at its own degrees-per-second speed.
 */
using UnityEngine;

public class rotationHelper : MonoBehaviour {

    public bool rotateX;
    public bool rotateY;
    public bool rotateZ;

    public float speedX;
    public float speedY;
    public float speedZ;
	
	// Update is called once per frame
	void Update () {
        if(rotateX)
        {
            transform.Rotate(Vector3.right * speedX * Time.deltaTime);
        }

    if(rotateY)
        {
            transform.Rotate(Vector3.up * speedY * Time.deltaTime);
        }

    if(rotateZ)
        {
            transform.Rotate(Vector3.forward * speedZ * Time.deltaTime);
        }
	}
}
