using UnityEngine;

public class Rotatewheels : MonoBehaviour {

	public GameObject WheeLF,WheelFR,WheelRL,WheelRR;
	
	public static int speed = 5;
	// Use this for initialization
	void Start () {
	
	
		speed = 5;
	}
	
	// Update is called once per frame
	void Update () {
		
			WheeLF.transform.Rotate(90*Time.deltaTime*speed,0,0);
		
		
		WheelFR.transform.Rotate(90*Time.deltaTime*speed,0,0);
	
		
		WheelRL.transform.Rotate(90*Time.deltaTime*speed,0,0);
		
		WheelRR.transform.Rotate(90*Time.deltaTime*speed,0,0);

	}
}
