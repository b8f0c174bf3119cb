/*
 * Drives an opponent car along one of two linked waypoint chains. FixedUpdate takes its target
 * from the active chain, which onSecondRoute selects, and UpdateWithTargetPosition steers toward
 * it; it only pushes the car when OnCollisionStay has reported wheel contact. OnTriggerEnter advances
 * both chains together when either active waypoint's trigger is hit, and it re-arms the route
 * swap. Update casts forward rays that swap chains when the player is ahead, casts side rays that
 * push away and cut the player's health, and starts ResetCar when the car is slow. Side contact
 * with the player pauses steering until setboolsfalse runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable] public class AI_Script1 : MonoBehaviour {
	public Transform frontLeftWheel;
	public Transform frontRightWheel;
	public Transform backLeftWheel;
	public Transform backRightWheel;
	/// <summary>
	/// carcontrol_Script is read from this object only in Start, so a later getPlayerCar call does
	/// not change which CarControl loses health.
	/// </summary>
	private GameObject PlayerCar;
	public float wheelForce = 120.0f;
	/// <summary>
	/// Set by OnCollisionStay and cleared at the end of each UpdateWithTargetPosition, so driving
	/// force is applied only after a fresh wheel contact report.
	/// </summary>
	private bool hasWheelContact;
	private float steerMaxAngle = 25.0f;
	private WayPoint activeWayPoint;
	private WayPoint2 activeWayPoint2;
	private Transform TempPosition;
	private bool gameFinished;
	[System.NonSerialized] public static int carPosition;
	[System.NonSerialized] public static int position;
	private bool collion;
	private float _originalRotX;
	private float _originalRotZ;
	/// <summary>
	/// False follows activeWayPoint (route 1) and true follows activeWayPoint2 (route 2); the
	/// forward raycasts in Update toggle it.
	/// </summary>
	private bool onSecondRoute;
	/// <summary>
	/// Set at the first waypoint passed and never cleared, so ResetCar does nothing before that
	/// point.
	/// </summary>
	private bool reset;
	/// <summary>
	/// 0 allows one route swap, a swap sets it to 1, and the next waypoint resets it to 0, so the
	/// car swaps at most once per waypoint.
	/// </summary>
	private int path;
	/// <summary>
	/// Mirrors onSecondRoute on every FixedUpdate; ResetCar reads it to pick which chain supplies the
	/// rotation.
	/// </summary>
	private int route = 1;
	private bool slow;
	/// <summary>
	/// Mask that limits the raycasts to layer 10 only; Start assigns the same value again.
	/// </summary>
	int layerMask = 1 << 10;
	[HideInInspector] private int time;
	float timeCount;
	[System.NonSerialized] public static float RaceFinishTime;
	/// <summary>
	/// While this flag or rightSide is true, FixedUpdate skips steering and Update slides the car
	/// sideways at 5 units/s.
	/// </summary>
	private bool leftSide = false;
	private bool rightSide = false;
	[System.NonSerialized] public static bool triggercrossed = false;
	public int checkPoint = 0;
	bool once = false;
	bool finishLine = false;
	/// <summary>
	/// Gates the health penalty: contact arms it, a penalty disarms it, and stopHealthDec re-arms
	/// it 5 s later unless the contact has ended, so a side contact costs at most 20 health per 5 s.
	/// </summary>
	private bool isCollided = false;
	CarControl carcontrol_Script;
	[System.NonSerialized] public static bool stopCarbool = false;
	/// <summary>
	/// Set at the stopAICars1 trigger; it ends driving in FixedUpdate and turns on the check for a
	/// car ahead in Update.
	/// </summary>
	private bool stopAI = false;
	
	public void Start(){
		RaceFinishTime = 0;
		position = 0;
		layerMask = 1 << 10;
		activeWayPoint = WayPoint.start;
		activeWayPoint2 = WayPoint2.start;
		// A low centre of mass, plus an inertia tensor scaled by mass and twice as large about
		// local z, set how the body resists tipping and spinning.
		rigidbody.centerOfMass = new Vector3(0, -0.1f, 0);
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		rigidbody.inertiaTensor = new Vector3(1,1,2)* rigidbody.mass;
		_originalRotX = transform.rotation.x;
		_originalRotZ = transform.rotation.z;
		leftSide = false;
		rightSide = false;
		triggercrossed = false;
		checkPoint = 0;
		once = false;
		finishLine = false;
		isCollided = false;
		PlayerCar = GameObject.FindGameObjectWithTag("playerControl");
		// Requires an object tagged playerControl; without one, PlayerCar is null and this line
		// throws.
		carcontrol_Script = PlayerCar.GetComponent(typeof(CarControl)) as CarControl;
		stopCarbool = false;
		stopAI = false;
	}

	/// <summary>
	/// The target is converted into car space, and Atan2(x, z) gives the heading offset: a point 5
	/// right and 5 ahead gives 45°, which the clamp cuts to 25°.
	/// </summary>
	public void UpdateWithTargetPosition(Vector3 target){
		if (!gameFinished){
			Vector3 relativeWaypointPosition = transform.InverseTransformPoint(target );
			float steerAngle = Mathf.Atan2(relativeWaypointPosition.x,  relativeWaypointPosition.z);
			steerAngle *= Mathf.Rad2Deg;
			steerAngle = Mathf.Clamp(steerAngle, -steerMaxAngle, steerMaxAngle);
			
			frontLeftWheel.localEulerAngles = new Vector3(0, steerAngle, 0);
			frontRightWheel.localEulerAngles = new Vector3(0, steerAngle, 0);
			// Drag resets to 0 on every step, so each of the checks below brakes only for the
			// current step.
			rigidbody.drag =0;
			
			if (hasWheelContact){
				rigidbody.AddRelativeForce(0, 0, wheelForce);
				// Turns sharper than 18° above speed 10 get drag 2; a matching waypoint check
				// below can overwrite this with a lower value.
				if (Mathf.Abs(steerAngle)>18){if (rigidbody.velocity.magnitude>10){rigidbody.drag = 2;}}
				
				// Named waypoints add drag above speed 20; the names must match the scene objects
				// exactly.
				if (activeWayPoint.name == "Waypoint10" && slow == false){
					if (rigidbody.velocity.magnitude > 20){rigidbody.drag = 1.2f;}
				} else if (activeWayPoint.name == "Waypoint11"){
					if (rigidbody.velocity.magnitude > 20){rigidbody.drag = 1.4f;}
				} else if (activeWayPoint.name == "Waypoint12" ){
					if (rigidbody.velocity.magnitude > 20){rigidbody.drag = 1.4f;}
					
				}else if	(activeWayPoint.name=="Waypoint13"||
						 activeWayPoint.name=="Waypoint14"||
						 activeWayPoint.name=="Waypoint20"||
						 activeWayPoint.name=="Waypoint21"||
						 activeWayPoint.name=="Waypoint22"||
						 activeWayPoint.name=="Waypoint26"||
						 activeWayPoint.name=="Waypoint27"||
						 activeWayPoint.name=="Waypoint28"||
						 activeWayPoint.name=="Waypoint32"||
						 activeWayPoint.name=="Waypoint33"||
						 activeWayPoint.name=="Waypoint43"||
						 activeWayPoint.name=="Waypoint47"||
						 activeWayPoint.name=="Waypoint52"||
						 activeWayPoint.name=="Waypoint53"||
						 activeWayPoint.name=="Waypoint54"||
						 activeWayPoint.name=="Waypoint64"||
						 activeWayPoint.name=="Waypoint70"||
						 activeWayPoint.name=="Waypoint82"||
						 activeWayPoint.name=="Waypoint83"||
						 activeWayPoint.name=="Waypoint84"||
						 activeWayPoint.name=="Waypoint100"){
					if (rigidbody.velocity.magnitude > 20){rigidbody.drag = 1.2f;}
				} 
				
				  // This check stands apart from the chain above, so it can override any earlier
				  // drag.
				  if(activeWayPoint.name=="WayPoint_2"){
					if (rigidbody.velocity.magnitude > 80){rigidbody.drag = 20.0f;}
				}
				
			}
			hasWheelContact = false;
		}
	}
	

	
	public void FixedUpdate(){
		
		if (stopCarbool){stopAI = true; stopCar();}
		if (stopAI){return;}
		
			// FinishTime copies this value into RaceFinishTime.
			timeCount = Time.time - time-1;
			Vector3 targetPosition;
			if (!onSecondRoute){
				targetPosition = activeWayPoint.CalculateTargetPosition(transform.position);
				route =1;
			} else{
				targetPosition = activeWayPoint2.CalculateTargetPosition(transform.position);
				route = 2;
			}
			// While steering is paused, hasWheelContact is not cleared, so it carries over to the
			// next drive step.
			if (!rightSide && !leftSide){
				UpdateWithTargetPosition(targetPosition);
			}  
		
	}
	
	
	public void OnTriggerEnter(Collider triggerWaypoint){
		if (this.enabled)
		{
			// Both chains step forward together whichever trigger is hit, which keeps them aligned
			// so a swap resumes at the matching point; path = 0 re-arms the swap.
			if (activeWayPoint.collider == triggerWaypoint && !(gameFinished))
			{
				reset = true;
				activeWayPoint = activeWayPoint.next;
				activeWayPoint2 = activeWayPoint2.next;
				path = 0;
			}
			if (activeWayPoint2.collider == triggerWaypoint && !(gameFinished)) 
			{
				reset = true;
				activeWayPoint = activeWayPoint.next;
				activeWayPoint2 = activeWayPoint2.next;
				path = 0;
			}
			
			if (triggerWaypoint.gameObject.name.Equals("angleEnter")){
				triggercrossed = true;
			}
				
			if (triggerWaypoint.gameObject.tag.Equals("Checkpoints") && !finishLine){	//if the car passes a checkpoint
					// Checkpoint objects must have integer names, or int.Parse throws.
					checkPoint = int.Parse(triggerWaypoint.gameObject.name);	//catch how many checkpoint crossed
			}
			
			// At this trigger the car stops driving, and one second later stopCarspeed freezes the
			// body.
			if (triggerWaypoint.gameObject.name.Equals("stopAICars1")){
					stopAI = true;
					wheelForce = 0;
					finishLine = true;
					Invoke("stopCarspeed",1f);
			}
			

		}
	}
	
	
	
	public void stopCarspeed(){
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	public void setFalseAgain(){
		once = false;
	}
	public void Update(){
		
		if (leftSide){
			transform.Translate(Vector3.left * Time.deltaTime * 5);
			}
		else if (rightSide){
			transform.Translate(Vector3.right * Time.deltaTime * 5);
			}
			
		// The ray length comes from the distance argument of 10, not from the ×40 scale; the rays
		// start just above each front wheel.
		Vector3 forward = transform.forward * 40;
		RaycastHit hit;
		if(Physics.Raycast(new Vector3(frontLeftWheel.transform.position.x,frontLeftWheel.transform.position.y + 0.6f,frontLeftWheel.transform.position.z), forward, out hit, 10, layerMask))
		{
			if((hit.collider.gameObject.tag == "Player") && path == 0)
			{
				if(onSecondRoute == true){
					onSecondRoute = false;
				}else{
					onSecondRoute = true;
				}
				path = 1;
	
			}
		}
	
		if(Physics.Raycast(new Vector3(frontRightWheel.transform.position.x,frontRightWheel.transform.position.y + 0.6f,frontRightWheel.transform.position.z), forward, out hit, 10, layerMask))
		{
			if((hit.collider.gameObject.tag == "Player") && path == 0)
			{
				if(onSecondRoute == true){
					onSecondRoute = false;
				}else{
					onSecondRoute = true;
				}
				path = 1;
	
			}
		}
	
		// From Mission 5 on, a player within 5 units at the side pushes this car away at 4
		// units/s; if the penalty is armed, the player loses 20 health and myHealth becomes
		// currentHealth/max_Health.
		if(PlayerPrefs.GetInt("Mission")>=5)
		{					
			if(Physics.Raycast(transform.position + new Vector3(0,0.5f,0), transform.right, out hit, 5f, layerMask))		
			{					Debug.DrawRay (transform.position+ new Vector3(0,0.5f,0), transform.right*10,Color.red);	
									if(hit.collider.gameObject.tag == "Player"){
											transform.Translate(Vector3.right * Time.deltaTime * 4);
											if(isCollided == true){
												carcontrol_Script.currentHealth = carcontrol_Script.currentHealth - 20;
												carcontrol_Script.myHealth = carcontrol_Script.currentHealth/carcontrol_Script.max_Health;
												carcontrol_Script.Health();
												Invoke("stopHealthDec",5);
												isCollided = false;
											}	
									}
			}	
			
			if(Physics.Raycast(transform.position + new Vector3(0,0.5f,0), -transform.right, out hit, 5f, layerMask))
			{					Debug.DrawRay (transform.position+ new Vector3(0,0.5f,0), -transform.right*10,Color.red);	
									if(hit.collider.gameObject.tag == "Player"){
											transform.Translate(Vector3.left * Time.deltaTime * 4);
											if(isCollided == true){
												carcontrol_Script.currentHealth = carcontrol_Script.currentHealth - 20;
												carcontrol_Script.myHealth = carcontrol_Script.currentHealth/carcontrol_Script.max_Health;
												carcontrol_Script.Health();
												Invoke("stopHealthDec",5);
												isCollided = false;
											}	
									}
			}
			
		}
		
														// After stopAI is set, an opponent directly ahead
														// within 5 units freezes this car as well.
														if(Physics.Raycast(transform.position + new Vector3(0,0.5f,0), transform.forward, out hit, 5f) && stopAI == true)		
														{Debug.DrawRay (transform.position+ new Vector3(0,0.5f,0), transform.forward*10,Color.red);	
															if(hit.collider.gameObject.tag == "Opponent"){			
																rigidbody.constraints = RigidbodyConstraints.FreezeAll;
															}	
														}
		
		// Below speed 4 a new ResetCar coroutine starts on every frame, and each one waits 3 s
		// before realigning.
		if (rigidbody.velocity.magnitude < 4)
			{
			StartCoroutine(ResetCar());
			}
	
	}
	
	/// <summary>
	/// Contact on any of the four wheel colliders marks the car as grounded for the next drive
	/// step.
	/// </summary>
	public void OnCollisionStay(Collision collision){
		foreach (ContactPoint contact in collision.contacts){
			if (contact.thisCollider.transform == frontLeftWheel){
				hasWheelContact = true;
			}
			
			if (contact.thisCollider.transform == frontRightWheel){
				hasWheelContact = true;
			}
			
			if (contact.thisCollider.transform == backLeftWheel){
				hasWheelContact = true;
			}
			
			if (contact.thisCollider.transform == backRightWheel){
				hasWheelContact = true;
			}
			
		}
		
	}
	
	/// <summary>
	/// Contact on sidecollider_right sets leftSide and contact on sidecollider_left sets rightSide;
	/// any player contact arms the health penalty.
	/// </summary>
	public void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag.Equals("playerControl")){
			foreach (ContactPoint contact in collision.contacts){
				if(contact.thisCollider.name.Equals("sidecollider_right"))
				{
					leftSide = true;
				}else if(contact.thisCollider.name.Equals("sidecollider_left"))
				{
					rightSide = true;
				}
			}
			isCollided = true;
		}
	}
	
	/// <summary>
	/// When any collision ends, the sideways push clears after 0.5 s and the health penalty is
	/// disarmed and not re-armed.
	/// </summary>
	public void OnCollisionExit(Collision collision){
		rigidbody.freezeRotation = false;
		Invoke ("setboolsfalse",0.5f);
		isCollided = false;
		CancelInvoke("stopHealthDec");
	}
	
	public void OnTriggerExit(Collider col){
		if (col.gameObject.name.Equals("angleExit")){
			triggercrossed = false;
		}
	}
	
	public void setboolsfalse(){
		leftSide = false;
		rightSide = false;
		CancelInvoke("setboolsfalse");
	}
	
	/// <summary>
	/// After the 3 s wait, it uses CalculateTargetRotation2 when within 10 units of activeWayPoint
	/// and CalculateTargetRotation otherwise, on the chain that route names.
	/// </summary>
	public IEnumerator ResetCar()
	{
		if (reset)
		{
			if (Vector3.Distance(transform.position, activeWayPoint.transform.position) < 10)
				{
				yield return new WaitForSeconds(3);
				if (route ==1)
				{
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation2(transform.position));
				}else
				{
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation2(transform.position));
				}
				}
				else
				{
				yield return new WaitForSeconds(3);
				if (route ==1)
				{
					rigidbody.MoveRotation(activeWayPoint.CalculateTargetRotation(transform.position));
				}else
				{
					rigidbody.MoveRotation(activeWayPoint2.CalculateTargetRotation(transform.position));
				}
			}
		}
	}
	
	public void FinishTime(){
		RaceFinishTime = timeCount;
	}
	
	
	public void stopCar()
	{
		rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.useGravity = false;
		
	}
	
	public void getPlayerCar(GameObject playerSelectedCar){
		PlayerCar = playerSelectedCar;
	}
	
	public void stopHealthDec(){
		isCollided = true;
		CancelInvoke("stopHealthDec");
	}
	
	public void Main(){}
}
