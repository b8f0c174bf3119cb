/*
 * Jitters this object's local position around the main camera's local position by up to
 * shakeAmount while shake counts down, then snaps back; the static ispause flag stops it for every
 * instance.
 */
using UnityEngine;

[System.Serializable] public class shakerJS: MonoBehaviour {

    public Camera camera;

   
    public float shake = 1;

   
    public float shakeAmount = 0.7f;    
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;    
	
	
	[System.NonSerialized]
	public static bool ispause;
	
    public virtual void Start() {
        ispause = false;
    }
    

    public virtual void Update() {
			if(ispause)
				return;
		
            originalPos = Camera.main.transform.localPosition;
        
            if (shake > 0)
            {
                transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

                // With decreaseFactor 1, a shake of 1 lasts about one second.
                shake -= Time.deltaTime * decreaseFactor;
            }
        
            else
            {
                shake = 0;
                transform.localPosition = originalPos;
            }
    }
}
