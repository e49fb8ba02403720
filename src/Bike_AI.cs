/*
 * Drives an AI bike by feeding steering and throttle into its BikeControl. It follows the
 * waypoints of an RCC_AIWaypointsContainer, using a child NavMeshAgent as a route planner and four
 * forward raycasts to steer around obstacles. Each FixedUpdate runs Navigation, FixedRaycasts,
 * ApplyTorques and Resetting in that order, so Navigation uses the rayInput left by the previous
 * step. Trigger volumes on layer 8 change behaviour: "Brake" caps speed using Brake.targetSpeed,
 * "lcom" ends the race for this bike and sets the static lose flags, and "Close" sets quickRm.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;

public class Bike_AI : MonoBehaviour {

	private BikeControl bike_control;
	private Rigidbody rigid;
	private RCC_AIWaypointsContainer waypointsContainer;
	public int currentWaypoint = 0;
	/// <summary>
	/// Sum of the raycast steering contributions. FixedRaycasts writes it and Navigation reads it
	/// on the next fixed step.
	/// </summary>
	private float rayInput = 0f;
    private bool raycasting;
	/// <summary>
	/// Seconds counted while the bike is stuck; Resetting uses it to trigger a forced reverse.
	/// </summary>
	private float resetTime = 0f;
	public float steerInput = 0f;
	private float gasInput = 0f;
	private float brakeInput = 0f;
	public bool limitSpeed;
	/// <summary>
	/// Copied from Brake.targetSpeed on entering a brake zone and reset to 0 on leaving it; it is
	/// the speed at which brake-zone throttle reaches zero.
	/// </summary>
	private float maximumSpeedInBrakeZone;
	private bool inBrakeZone;
	/// <summary>
	/// Cleared by the "lcom" trigger, which stops full throttle in reverse speed and stops the
	/// forced reverse in Resetting.
	/// </summary>
	private bool race = true;
	public static bool lose = false;
	public LayerMask obstacleLayers = -1;
	public LayerMask brake = 8;
	public int wideRayLength = 20;
	public int tightRayLength = 20;
	public float maximumSpeed = 100f;

	public int lap = 0;
	public int totalWaypointPassed = 0;
	public bool smoothedSteer = true;
	public int nextWaypointPassRadius = 40;
	/// <summary>
	/// Set by FixedRaycasts when the summed ray input exceeds 0.5 in size; steering then ignores
	/// the NavMeshAgent.
	/// </summary>
	public bool ignoreWaypointNow;
	private NavMeshAgent navigator;
	private GameObject navigatorObject;
	Computer_Car_Script ComPos;
	player_pos_gui PlayPos;

	void Awake() {
		
		bike_control = GetComponent<BikeControl>();
		rigid = GetComponent<Rigidbody>();
		BikeControl.BikeAI = true;
        lose = false;
		waypointsContainer = GameObject.FindObjectOfType(typeof(RCC_AIWaypointsContainer)) as RCC_AIWaypointsContainer;

		// The agent sits on a child object, and Update pins it back to the front axle every frame.
		// Its own movement therefore only supplies desiredVelocity, which is used for steering.
		navigatorObject = new GameObject("Navigator");
		navigatorObject.transform.parent = transform;
		navigatorObject.transform.localPosition = Vector3.zero;
		navigatorObject.AddComponent<NavMeshAgent>();
		navigatorObject.GetComponent<NavMeshAgent>().radius = .2f;
		navigatorObject.GetComponent<NavMeshAgent>().speed = 3f;
		navigatorObject.GetComponent<NavMeshAgent>().height = .25f;
		navigatorObject.GetComponent<NavMeshAgent>().baseOffset = -.9f;
		navigatorObject.GetComponent<NavMeshAgent>().avoidancePriority = 50;
		navigatorObject.GetComponent<NavMeshAgent>().obstacleAvoidanceType = ObstacleAvoidanceType.LowQualityObstacleAvoidance;
		navigator = navigatorObject.GetComponent<NavMeshAgent>();
        bike_control.brake = false;

	}

	void Update() {

		// Keeps the navigator at the front axle's local height and depth, centred on the bike.
		navigator.transform.localPosition = new Vector3(0f, bike_control.bikeWheels.wheels.AxleFront.localPosition.y, bike_control.bikeWheels.wheels.AxleFront.transform.localPosition.z);
		// On a player win, destroys every object tagged "Opponents" and clears the flag, so this
		// runs once per win.
		if(BikeControl.PlayerWin)
		{        
			
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Opponents");
			
			foreach (GameObject go in enemies)
			{
				Destroy(go);
			}
			
			BikeControl.PlayerWin = false;
		}
	}

	void FixedUpdate() {
		
		// Skips all AI work while control is inactive, which the "lcom" trigger exit also causes.
		if (!bike_control.activeControl)
			return;

		Navigation();
		FixedRaycasts();
		ApplyTorques();
		Resetting();

	}

	private void Navigation(){
		
		if(!waypointsContainer){Debug.LogError("Waypoints Container Couldn't Found!");enabled = false;return;}
		if(waypointsContainer && waypointsContainer.waypoints.Count < 1){Debug.LogError("Waypoints Container Doesn't Have Any Waypoints!");enabled = false;return;}
		
		// Flattens the waypoint to the bike's height, so only the horizontal offset counts against
		// the pass radius.
		Vector3 relativeVectorToNextWaypoint = transform.InverseTransformPoint(new Vector3(waypointsContainer.waypoints[currentWaypoint].position.x, transform.position.y, waypointsContainer.waypoints[currentWaypoint].position.z));
		// The agent's sideways desired velocity in bike space times 1.5, clamped to ±1. For
		// example, x = 0.4 gives 0.6.
		float navigatorSteer = Mathf.Clamp(transform.InverseTransformDirection(navigator.desiredVelocity).x * 1.5f, -1f, 1f);
		
		navigator.SetDestination(waypointsContainer.waypoints[currentWaypoint].position);
		
		if(bike_control.speed > 0){
			if(!ignoreWaypointNow){
				// Moving forward, the steering is the agent's steer plus ray avoidance, or the
				// rays alone while avoiding.
				steerInput = Mathf.Clamp(navigatorSteer + rayInput, -1f, 1f);
				Debug.Log ("SteerIf");
			}else{
				steerInput = Mathf.Clamp(rayInput, -1f, 1f);
				Debug.Log ("Steerelse");
			}
		}else{
			// At zero or negative speed the terms are negated, so the bike steers as if reversing.
			steerInput = Mathf.Clamp(-navigatorSteer - rayInput, -1f, 1f);
		}

		
		if(!inBrakeZone){
			if(bike_control.speed >= 0){
				// Throttle only applies in gear 0 or lower and is clamped to 0.5–1. For example,
				// navigatorSteer 0.5 with no rays gives 1 − 0.1 = 0.9.
				if(bike_control.currentGear <= 0)	
					bike_control.accel = Mathf.Clamp(1f - (Mathf.Abs(navigatorSteer / 5f) - Mathf.Abs(rayInput / 5f)), 0.5f, 1f);
				else
					bike_control.accel = 0f;
			}else{
				// At negative speed only gear 0 or lower changes accel; otherwise the previous
				// value stays.
				if(bike_control.currentGear <= 0){
					if(race)
						bike_control.accel =1;
					else
						bike_control.accel =0;
				}
				
				
			}
		}else if(bike_control.currentGear <= 0){
			// Throttle falls from 1 at rest to 0 at the zone limit. For example, speed 15 with a
			// limit of 30 gives 0.5, and Lerp clamps anything at or above the limit to 0.
			bike_control.accel = Mathf.Lerp(1f, 0f, bike_control.speed / maximumSpeedInBrakeZone);
		}else{
			bike_control.accel = 0f;
		}

		if (inBrakeZone) {
			Debug.Log("BrakeLagao");
		}

		// Advances at most one waypoint per step. After the last waypoint it wraps to 0 and counts
		// a lap, while totalWaypointPassed keeps counting across laps.
		if(relativeVectorToNextWaypoint.magnitude < nextWaypointPassRadius){
			currentWaypoint++;
			totalWaypointPassed += 1;
			if(currentWaypoint >= waypointsContainer.waypoints.Count){
				currentWaypoint = 0;
				lap += 1;
			}
		}
		
	}
	
	/// <summary>
	/// The stuck timer grows while slow and barely moving forward, and clears while the bike moves
	/// forward faster. After 2 s of racing it forces reverse, and that reverse reaching speed 30
	/// clears it too.
	/// </summary>
	void Resetting(){
		
		if (bike_control.speed <= 5f)
		{
			if (transform.InverseTransformDirection(rigid.velocity).z < 1f)
			{
				resetTime += Time.deltaTime;
			}
		}
		else if (transform.InverseTransformDirection(rigid.velocity).z >= 1f)
		{
			resetTime = 0f;
		}
		
		if(resetTime >= 2f && race){
			
			bike_control.accel = -1f;
			
		}
		
		// An accel of exactly −1 marks a forced reverse. Navigation rewrites accel each step, so
		// Resetting re-imposes it while the timer stays at 2 s or more.
		if (bike_control.accel == -1f && bike_control.speed >= 30f)
		{
			if (race)
			{
				bike_control.accel = 1f;
				// ApplyTorques has already run this step, so this steer value stays until the next
				// step smooths it toward steerInput.
				bike_control.steer = 3;
			}
			
			resetTime = 0f;
		}
		
	}
	
	void FixedRaycasts(){
		
		Vector3 forwardDirection = transform.TransformDirection(new Vector3(0f,0f,1f));
		// The ray origin uses the bike's local x and z with the front wheel's world height.
		Vector3 forwardPos = new Vector3(transform.localPosition.x, bike_control.bikeWheels.wheels.wheelFront.transform.position.y, transform.localPosition.z);
		RaycastHit hit;
		bool hitLeftEngage = false;
		bool hitLeft = false;
		bool hitLeftSmall = false;
		bool hitRightEngage = false;
		bool hitRight = false;
		bool hitRightSmall = false;
		float inputLeft = 0f;
		float inputLeftSmall = 0f;
		float inputRight = 0f;
		float inputRightSmall = 0f;
		float inputRightEngage = 0f;
		float inputLeftEngage = 0f;


		Debug.DrawRay(forwardPos, Quaternion.AngleAxis(15f, transform.up) * forwardDirection * wideRayLength, Color.white);
		Debug.DrawRay(forwardPos, Quaternion.AngleAxis(-15f, transform.up) * forwardDirection * wideRayLength, Color.white);
		Debug.DrawRay(forwardPos, Quaternion.AngleAxis(10f, transform.up) * forwardDirection * tightRayLength, Color.white);
		Debug.DrawRay(forwardPos, Quaternion.AngleAxis(-10f, transform.up) * forwardDirection * tightRayLength, Color.white);

		// Every ray ignores trigger colliders and anything in this bike's own hierarchy. The +15°
		// ray points to the bike's right and pushes steering negative, up to −0.5 as the hit gets
		// closer. For example, a hit at 5 of 20 gives Lerp(−0.5, 0, 0.25) = −0.375.
		if (Physics.Raycast(forwardPos, Quaternion.AngleAxis(15f, transform.up) * forwardDirection, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform){
			Debug.DrawRay(forwardPos, Quaternion.AngleAxis(15f, transform.up) * forwardDirection * wideRayLength, Color.red);
			inputLeft = Mathf.Lerp(-.5f, 0f, hit.distance / wideRayLength);
			hitLeft = true;
				
		} else {
			inputLeft = 0f;
			hitLeft = false;
		}
		
		if (Physics.Raycast(forwardPos, Quaternion.AngleAxis(-15f, transform.up) * forwardDirection, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform){
			Debug.DrawRay(forwardPos, Quaternion.AngleAxis(-15f, transform.up) * forwardDirection * wideRayLength, Color.red);
			inputRight = Mathf.Lerp(.5f, 0f, hit.distance / wideRayLength);
			hitRight = true;
			if(hit.collider.isTrigger && hit.collider.tag=="Brake"){
					Debug.Log ("BrakeZoneEntered");
				}
			
		} else {
			inputRight = 0f;
			hitRight = false;
		}

	

		// The tight rays at ±5° have double the weight of the wide rays, up to ±1.
		if (Physics.Raycast(forwardPos, Quaternion.AngleAxis(5f, transform.up) * forwardDirection, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform){
			Debug.DrawRay(forwardPos, Quaternion.AngleAxis(5f, transform.up) * forwardDirection * tightRayLength, Color.red);
			inputLeftSmall = Mathf.Lerp(-1f, 0f, hit.distance / tightRayLength);
			hitLeftSmall = true;
		} else {
			inputLeftSmall = 0f;
			hitLeftSmall = false;
		}
		
		if (Physics.Raycast(forwardPos, Quaternion.AngleAxis(-5f, transform.up) * forwardDirection, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform){
			Debug.DrawRay(forwardPos, Quaternion.AngleAxis(-5f, transform.up) * forwardDirection * tightRayLength, Color.red);
			inputRightSmall = Mathf.Lerp(1f, 0f, hit.distance / tightRayLength);
			hitRightSmall = true;
		} else {
			inputRightSmall = 0f;
			hitRightSmall = false;
		}



		if (hitLeft || hitRight || hitLeftSmall || hitRightSmall || hitLeftEngage || hitRightEngage){
			raycasting = true;
		}else{
			raycasting = false;
		}
		
		// Opposite rays can cancel out. For example, −0.375 plus −0.5 gives −0.875, which exceeds
		// 0.5, so steering relies on the rays alone.
		if(raycasting){
			 rayInput = inputLeft + inputRightSmall + inputLeftSmall + inputRight + inputRightEngage + inputLeftEngage;
		}else{
			rayInput = 0f;
		}
		
		if(raycasting && Mathf.Abs(rayInput) > .5f){
			ignoreWaypointNow = true;
		}else {
			ignoreWaypointNow = false;
		}
		
		
	}
	
	void ApplyTorques(){
		
        // With a 0.02 s step the factor is 0.4, so steering closes 40% of the remaining gap each
        // step.
        if (smoothedSteer)
			bike_control.steer = Mathf.Lerp(bike_control.steer, steerInput, Time.deltaTime * 20f);
		else
			bike_control.steer = steerInput;	
		
	}
  
	void OnTriggerEnter(Collider col){

		// Entering a brake zone sets speed to Brake.targetSpeed, records it as the zone limit, and
		// squeezes accel into 0.1–0.2.
		if(col.gameObject.layer == 8 && col.gameObject.tag == "Brake"){
			Debug.Log("BrakeZone");
			inBrakeZone = true;
			bike_control.brake = true;
			bike_control.speed = Brake.targetSpeed;
			maximumSpeedInBrakeZone = Brake.targetSpeed;
            bike_control.accel = Mathf.Clamp(bike_control.accel, 0.1f, 0.2f);


        }
		if(col.gameObject.layer == 8 && col.gameObject.tag == "lcom"){
			Debug.Log("KillZone");
			race = false;
			// Leaves the zone racing off and calls BrakeOn by name 2 s later.
			Invoke("BrakeOn",2f);

		}

	}
	/// <summary>
	/// Brings the bike to a full stop with the brake held.
	/// </summary>
	void BrakeOn(){
		bike_control.speed = 0;
		bike_control.accel = 0;
		bike_control.brake = true;

	}
	void OnTriggerExit(Collider col){

		if(col.gameObject.layer == 8 && col.gameObject.tag == "Brake"){
			inBrakeZone = false;
			bike_control.brake = false;
			// Leaving a brake zone restores full throttle and releases the brake.
			bike_control.accel =1;
			maximumSpeedInBrakeZone = 0f;
		}
		// Leaving "lcom" deactivates the AI, sets both static lose flags, and disables this
		// object's Computer_Car_Script.
		if(col.gameObject.layer == 8 && col.gameObject.tag == "lcom"){
			race = false;
			inBrakeZone = false;
			bike_control.brake = false;
			bike_control.accel = 0f;
			maximumSpeedInBrakeZone = 0f;
			bike_control.activeControl = false;
			Debug.Log("4");
			lose = true;
			GameManager.lose = true;
			bike_control.control = true;
			GetComponent<Computer_Car_Script>().enabled = false;

		}
		// Sets the static quickRm flag, which nothing in this class clears.
		if(col.gameObject.layer == 8 && col.gameObject.tag == "Close") {
			quickRm = true;
		}

	}

    public static bool quickRm = false;

}
