/*
 * Drives a computer-controlled car with Unity physics by steering its front wheel transforms
 * toward a target from one of two waypoint chains, WayPoint2 or WayPoint, and pushing the
 * rigidbody forward. FixedUpdate picks the target and calls UpdateWithTargetPosition; that method
 * applies force only if OnCollisionStay reported wheel contact since the previous step.
 * OnTriggerEnter advances both chains together, records checkpoints and stops the car at the
 * finish trigger. Update raycasts ahead to switch chains when the player blocks the way and, from
 * mission 5, sideways to crowd and damage the player; it also starts a re-aiming coroutine when
 * the car is slow. Public static flags such as stopCarbool, triggercrossed and RaceFinishTime can
 * be read or set from outside this class.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class AI_Script : MonoBehaviour {
	
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	private GameObject PlayerCar;
	
	public float wheelForce = 120.0f;
	/// <summary>
	/// Set by OnCollisionStay and cleared at the end of every UpdateWithTargetPosition, so drive
	/// force needs a fresh wheel contact on each physics step.
	/// </summary>
	private bool hasWheelContact = false;
	
	private float steerMaxAngle = 25.0f;
	
	/// <summary>
	/// Both chains advance in lockstep in OnTriggerEnter; onSecondRoute only chooses which one
	/// supplies the steering target.
	/// </summary>
	WayPoint2 activeWayPoint;
	WayPoint activeWayPoint2;
	private Transform TempPosition;
	
	private bool gameFinished;
	
	[NonSerialized]
	public static int carPosition;
	
	[NonSerialized]
	public static int position;
	private bool collion = false;
	float _originalRotX;
	float _originalRotZ;
	private bool onSecondRoute;
	private bool reset = false;
	/// <summary>
	/// 0 allows one raycast route switch; Update sets it to 1 after switching and OnTriggerEnter
	/// resets it to 0 at each waypoint, so there is at most one switch per waypoint.
	/// </summary>
	private int path;
	int route = 1;
	bool slow = false;
	/// <summary>
	/// Bit 10 only (1 &lt;&lt; 10), so the masked raycasts hit objects on layer 10 alone.
	/// </summary>
	int layerMask = 1024;
	[HideInInspector] int time = 0;
	
	float timeCount = 0.0f;
	
	[NonSerialized]
	public static float RaceFinishTime;
	
	[NonSerialized]
	public static bool triggercrossed=false;
	
	public int checkPoint=0;
	
	private bool once=false;
	
	private bool finishLine=false;
	/// <summary>
	/// True while touching the player; gates the 20-point health deduction in Update, and
	/// stopHealthDec re-arms it.
	/// </summary>
	private bool isCollided=false;
	
	private CarControl carcontrol_Script;
	
	[NonSerialized]
	 public static bool stopCarbool=false;
	
	/// <summary>
	/// Once true, FixedUpdate returns early, so no steering or drive force is applied.
	/// </summary>
	private bool stopAI = false;
	
	/// <summary>
	/// Static fields keep their values across instances and scene loads, so they are reset here
	/// along with the per-car state.
	/// </summary>
	void Start() {
		RaceFinishTime=0;
		position = 0;
		layerMask = 1024;
		activeWayPoint = WayPoint2.start;
		activeWayPoint2=WayPoint.start;
		rigidbody.centerOfMass = new Vector3(0, -0.1f, 0);
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		// Identity rotation keeps the tensor on local axes; with mass 1000 this gives (1000, 1000,
		// 2000), doubling resistance to roll about the forward axis.
		rigidbody.inertiaTensor = new Vector3(1.0f, 1.0f, 2.0f) * rigidbody.mass;
		// These are quaternion components, not Euler angles.
		_originalRotX  = transform.rotation.x;
		_originalRotZ = transform.rotation.z;
		checkPoint=0;
		once=false;
		triggercrossed=false;
		finishLine=false;
		isCollided=false;
		
		
		// Needs an object tagged playerControl carrying CarControl; Update and OnCollisionEnter
		// use both references.
		PlayerCar=GameObject.FindGameObjectWithTag("playerControl");
		carcontrol_Script=(CarControl)PlayerCar.GetComponent(typeof(CarControl));
		
		stopCarbool=false;
		
		stopAI=false;
	}
	
	/// <summary>
	/// Atan2(x, z) on the local-space target gives a signed heading: a target at local (1, 0, 1)
	/// gives 45 degrees, clamped to the 25-degree steering limit.
	/// </summary>
	void UpdateWithTargetPosition(Vector3 target) {
		if (!gameFinished) { 
			// Calculate position of waypoint in relationship to current orientation
			// Can therefore determine where to steer
			Vector3 localTarget = transform.InverseTransformPoint(target);
			float targetAngle = Mathf.Atan2(localTarget.x, localTarget.z);
			
			// Angle between waypoint target and where the car is facing
			targetAngle *= Mathf.Rad2Deg;
			
			targetAngle = Mathf.Clamp(
				targetAngle, 
				-steerMaxAngle,
				steerMaxAngle
			);
		
			// Axles
			frontLeftWheel.localEulerAngles = new Vector3(
				0,
				targetAngle,
				0
			);
			
			frontRightWheel.localEulerAngles = new Vector3(
				0,
				targetAngle,
				0
			);
			
			// Drag is reset every step and then raised by the braking rules below, with the last
			// matching rule winning; for example, an angle of 20 at speed 15 gives drag 2.
			rigidbody.drag = 0.0f;
			
			// Using postition of wheels not model orientation
			// Car will look smoother
			if (hasWheelContact) { 
				rigidbody.AddRelativeForce(0, 0, wheelForce );
				if (Mathf.Abs(targetAngle) > 18)
				{
					if (rigidbody.velocity.magnitude > 10)
					{
						rigidbody.drag = 2.0f;
					}
				}
				// These named waypoints act as braking zones that apply only above speed 20.
				if(activeWayPoint.name=="Waypoint10" && slow==false)
				{
					if (rigidbody.velocity.magnitude > 20)
					{
						rigidbody.drag = 1.2f;
					}	
				}
				else if(activeWayPoint.name=="Waypoint11")
					{
							if (rigidbody.velocity.magnitude > 20)
							{
								rigidbody.drag = 1.4f;
							}	
					}
				else if(activeWayPoint.name=="Waypoint12")
					{
							if (rigidbody.velocity.magnitude > 20)
							{
								rigidbody.drag = 1.4f;
							}	
					}
				else if(activeWayPoint.name=="Waypoint13" || activeWayPoint.name=="Waypoint14" || activeWayPoint.name=="Waypoint20" || activeWayPoint.name=="Waypoint21" || activeWayPoint.name=="Waypoint22" || activeWayPoint.name=="Waypoint26" || activeWayPoint.name=="Waypoint27" || activeWayPoint.name=="Waypoint28" || activeWayPoint.name=="Waypoint32" || activeWayPoint.name=="Waypoint33" || activeWayPoint.name=="Waypoint43" || activeWayPoint.name=="Waypoint47" || activeWayPoint.name=="Waypoint52" || activeWayPoint.name=="Waypoint53" || activeWayPoint.name=="Waypoint54" || activeWayPoint.name=="Waypoint64" || activeWayPoint.name=="Waypoint70" || activeWayPoint.name=="Waypoint82" || activeWayPoint.name=="Waypoint83" || activeWayPoint.name=="Waypoint84" || activeWayPoint.name=="Waypoint100")
					{
							if (rigidbody.velocity.magnitude > 20)
							{
								rigidbody.drag = 1.8f;
							}	
					}
				// Checked independently of the chain above, so at speeds above 80 it overrides any
				// earlier drag with 20.
				if(activeWayPoint.name=="WayPoint_2" )
				{
					if (rigidbody.velocity.magnitude > 80)
					{
						rigidbody.drag = 20.0f;
					}
				}
			}
			

			hasWheelContact = false;
		}
	}
	
	void FixedUpdate () { 
		// While the external flag stays set, stopCar runs every step before the early return,
		// zeroing velocity each time.
		if (stopCarbool) { stopAI = true; stopCar(); }
		if (stopAI)
			return;
		
		// FinishTime later copies this into RaceFinishTime.
		timeCount = Time.time - time-1;
		Vector3 target;
		
		if(!onSecondRoute){
			target = activeWayPoint.CalculateTargetPosition(transform.position);
			route = 1;
		}
		else {
			target = activeWayPoint2.CalculateTargetPosition(transform.position);
			route = 2;
		}
		
		UpdateWithTargetPosition(target);
	}
	
	void  OnTriggerEnter (Collider triggerWaypoint){
		if(enabled){
			// Reaching the current waypoint of either chain advances both chains and re-enables a
			// route switch.
			if ( activeWayPoint.collider == triggerWaypoint && gameFinished == false )
			{
				reset = true;
				activeWayPoint = activeWayPoint.next;
				activeWayPoint2 = activeWayPoint2.next;
				path = 0;
			}
			if ( activeWayPoint2.collider == triggerWaypoint && gameFinished == false )
			{
				reset = true;
				activeWayPoint = activeWayPoint.next;
				activeWayPoint2 = activeWayPoint2.next;
				path = 0;
			}
			
			if(triggerWaypoint.gameObject.name.Equals("angleEnter"))
				triggercrossed=true;
			
			// Checkpoint objects must have integer names; int.Parse throws otherwise. The value is
			// frozen once the finish is reached.
			if(triggerWaypoint.gameObject.tag.Equals("Checkpoints") && !finishLine)
				checkPoint=int.Parse(triggerWaypoint.gameObject.name);
			
			
			// At the finish the car stops steering and driving, then its rigidbody is fully frozen
			// one second later.
			if(triggerWaypoint.gameObject.name.Equals("stopAICars1"))
			    {
					stopAI=true;
			        wheelForce = 0;
					finishLine = true;
			        Invoke("stopCarspeed", 1);
			    }
		}
	}

	void  stopCarspeed (){
		rigidbody.constraints=RigidbodyConstraints.FreezeAll;
	}

	void  setFalseAgain (){
		once=false;
	}
	
	void  OnTriggerExit (Collider col){
		if(col.gameObject.name.Equals("angleExit"))
			triggercrossed=false;
	}

	void Update(){
		// Length 40 does not matter, because Raycast uses only the direction and the distance of
		// 10 limits the ray.
		Vector3 forward=transform.forward*40;
		
		RaycastHit hit;
		
		
		// Rays start 0.6 above each front wheel; a Player hit on layer 10 toggles the route once
		// per waypoint.
		if(Physics.Raycast(new Vector3(frontLeftWheel.transform.position.x,frontLeftWheel.transform.position.y+0.6f,frontLeftWheel.transform.position.z),forward, out hit, 10, layerMask) && hit.collider.gameObject.tag == "Player" && path==0)
		   {
			   if(onSecondRoute)
				   onSecondRoute=false;
			   else
				   onSecondRoute=true;
			   path=1;
		   }
		
		if(Physics.Raycast( new Vector3(frontRightWheel.transform.position.x,frontRightWheel.transform.position.y+0.6f,frontRightWheel.transform.position.z),forward, out hit, 10, layerMask) && hit.collider.gameObject.tag == "Player" && path==0)
		   {
			   if(onSecondRoute)
				   onSecondRoute=false;
			   else
				   onSecondRoute=true;
			   path=1;
		   }
		
		// GetInt returns 0 when Mission is unset, so side checks stay off by default.
		if(PlayerPrefs.GetInt("Mission")>=5)
		{
			if(Physics.Raycast (transform.position+new Vector3(0,0.5f,0), transform.right, out hit, 10f,layerMask)){
						Debug.DrawRay(transform.position+new Vector3(0,0.5f,0),transform.right*10f, Color.red);
								if(hit.collider.gameObject.tag=="Player"){
										// Self-space translation moves the car toward the detected
										// player at 4 units per second.
										transform.Translate(Vector3.right * Time.deltaTime * 4);
				
										if(isCollided)
									       {
									       		// Takes 20 from currentHealth and recomputes
									       		// myHealth as current over max; the 5-second Invoke
									       		// re-arms isCollided, so sustained contact deducts
									       		// again.
									       		carcontrol_Script.currentHealth=carcontrol_Script.currentHealth-20;
									       		carcontrol_Script.myHealth=carcontrol_Script.currentHealth/carcontrol_Script.max_Health;
									       		carcontrol_Script.Health();
												Invoke("stopHealthDec",5);
												isCollided=false;										
									       }
								}
					}
		
			if(Physics.Raycast (transform.position+new Vector3(0,0.5f,0), -transform.right, out hit, 10f,layerMask)){
					Debug.DrawRay(transform.position+new Vector3(0,0.5f,0), -transform.right*10f, Color.red);
					if(hit.collider.gameObject.tag=="Player"){
						
						transform.Translate(Vector3.left * Time.deltaTime * 4);
						
						if(isCollided)
					       {
					       		carcontrol_Script.currentHealth=carcontrol_Script.currentHealth-20;
					       		carcontrol_Script.myHealth=carcontrol_Script.currentHealth/carcontrol_Script.max_Health;
					       		carcontrol_Script.Health();
								Invoke("stopHealthDec",5);
								isCollided=false;										
					       }
					}
			}
		}
		
		// After stopping, an Opponent within 5 units ahead freezes this car too, so cars queue
		// behind each other.
		if(Physics.Raycast (transform.position+new Vector3(0,0.5f,0), transform.forward, out hit,5f) && stopAI==true){
			Debug.DrawRay(transform.position+new Vector3(0,0.5f,0),transform.forward*10, Color.red);
			if(hit.collider.gameObject.tag=="Opponent"){
				rigidbody.constraints=RigidbodyConstraints.FreezeAll;
			}
		}
			
		// A new ResetCar coroutine starts on every frame while speed is below 4, and each one
		// waits 3 seconds on its own.
		if(rigidbody.velocity.magnitude<4){
		    StartCoroutine(ResetCar());
		}
   }
	
	void  OnCollisionStay ( Collision collision  ){
		foreach (ContactPoint contact in collision.contacts) { 
			if (contact.thisCollider.transform == frontLeftWheel) 
				hasWheelContact = true ;
			if (contact.thisCollider.transform == frontRightWheel) 
				hasWheelContact = true; 
			if (contact.thisCollider.transform == backLeftWheel) 
   				hasWheelContact = true; 
			if (contact.thisCollider.transform == backRightWheel) 
				hasWheelContact = true; 
		} 
	}
   
   	/// <summary>
   	/// When the player's FL_Collider hits, the player is pushed sideways away from this car (x 8 or
   	/// -10), vertical speed is zeroed and forward speed gains 5.
   	/// </summary>
   	void  OnCollisionEnter ( Collision collision  ){
		if(collision.collider.name=="FL_Collider")
		{
			if(PlayerCar.rigidbody.position.x>=rigidbody.position.x)
				PlayerCar.rigidbody.velocity=new Vector3(8,0,PlayerCar.rigidbody.velocity.z+5);
			if(PlayerCar.rigidbody.position.x<rigidbody.position.x)
				PlayerCar.rigidbody.velocity=new Vector3(-10,0,PlayerCar.rigidbody.velocity.z+5);
		}
		
		if(collision.gameObject.tag.Equals("playerControl")){
			rigidbody.freezeRotation = true;
			isCollided=true;
		}
	}
	
	/// <summary>
	/// Any collision ending unfreezes rotation and cancels pending re-arming, even if it is not
	/// with the player.
	/// </summary>
	void  OnCollisionExit ( Collision collision  ){
		rigidbody.freezeRotation = false;
		isCollided=false;
		CancelInvoke("stopHealthDec");
	}

	/// <summary>
	/// Does nothing until a waypoint has been reached; distance is always measured to the WayPoint2
	/// target, and within 10 units the alternate rotation method is used.
	/// </summary>
	IEnumerator  ResetCar (){
		if(reset){
			if(Vector3.Distance(transform.position,activeWayPoint.transform.position)<10)
			{
				yield return new WaitForSeconds(3);
				if(route==1)
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
				else
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
			}
			else
			{
				yield return new WaitForSeconds(3);
				if(route==1)
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
				else
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation(transform.position));
			}
		}
	}
	
	void FinishTime()
	{
		RaceFinishTime=timeCount;
	}
	
	void stopCar()
	{
		this.gameObject.rigidbody.velocity=Vector3.zero;
		this.gameObject.rigidbody.useGravity=false;
	}
	
	/// <summary>
	/// Replaces only PlayerCar; carcontrol_Script keeps the component found in Start.
	/// </summary>
	void  getPlayerCar ( GameObject playerSelectedCar  ){
		PlayerCar=playerSelectedCar;
	}
	
	/// <summary>
	/// Re-arms the health deduction after the 5-second delay set in Update.
	/// </summary>
	void stopHealthDec(){
		isCollided=true;
		CancelInvoke("stopHealthDec");
	}
	
}
