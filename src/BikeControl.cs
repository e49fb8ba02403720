using UnityEngine;

/// <summary>
/// The bike's drive. Each physics step turns accel, brake and steer into the motion of the bike
/// through its Rigidbody. speed is in km/h and has no sign: the Rigidbody's velocity tells whether
/// the bike rolls forwards or backwards, so reversing is motion backwards with a positive speed.
/// Bike_AI writes speed itself (brake zone, BrakeOn), and the next step goes on from that value.
/// A held brake adds no throttle, so the bike keeps the speed that Bike_AI has just written.
/// </summary>
public class BikeControl : MonoBehaviour {

	public static bool BikeAI;
	public static bool PlayerWin;
	public static bool QuickLoop;

	public bool brake;
	public bool activeControl = true;
	public bool control;
	public float steer;
	public float accel;
	public float speed;
	public int currentGear;
	public BikeWheels bikeWheels = new BikeWheels();

	[System.Serializable]
	public class BikeWheels {
		public WheelTransforms wheels = new WheelTransforms();
	}

	[System.Serializable]
	public class WheelTransforms {
		public Transform wheelFront;
		public Transform AxleFront;
	}

	// km/h gained per second at full throttle, and the top speeds.
	private float torque = 20f;
	private float maxSpeed = 100f;
	private float maxReverseSpeed = 40f;
	// Degrees of yaw per second for each km/h at full steer.
	private float turn = 0.9f;

	private Rigidbody rigid;

	void Awake() {
		rigid = GetComponent<Rigidbody>();
	}

	void FixedUpdate() {

		float velocity = transform.InverseTransformDirection(rigid.velocity).z < 0f ? -speed : speed;

		// The brake keeps the speed the bike has, whichever way it rolls.
		if(!brake){
			velocity = Mathf.Clamp(velocity + accel * torque * Time.deltaTime, -maxReverseSpeed, maxSpeed);
		}

		speed = Mathf.Abs(velocity);
		transform.rotation = Quaternion.AngleAxis(Mathf.Clamp(steer, -1f, 1f) * velocity * turn * Time.deltaTime, transform.up) * transform.rotation;
		rigid.velocity = transform.TransformDirection(new Vector3(0f, 0f, velocity / 3.6f));

	}

	/// <summary>
	/// The player's bike finishes here; opponents finish in Bike_AI.
	/// </summary>
	void OnTriggerEnter(Collider col){

		if(!GetComponent<Bike_AI>() && col.gameObject.layer == 8 && col.gameObject.tag == "lcom"){
			Debug.Log("PlayerWin");
			PlayerWin = true;
			GameManager.Lwin = true;
		}

	}

	void OnTriggerExit(Collider col){

		if(!GetComponent<Bike_AI>() && col.gameObject.layer == 8 && col.gameObject.tag == "Close"){
			QuickLoop = true;
		}

	}

}
