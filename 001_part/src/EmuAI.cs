/*
 * Moves an emu by physics, keeps it facing the car and sets its speed and animation from its
 * distance to a threat. Awake and the GoBlueyGo loop pick that threat every LoopTime seconds: the
 * car transform while Car.vehicleActive is true, the player otherwise. Each pass of Start measures
 * the distance and launches RelaxBluey, KeepYourEyesOpenBluey or RunBluey, which write EmuSpeed
 * and cross-fade clips. FixedUpdate turns EmuSpeed into a clamped velocity change along the local
 * z axis while the emu is in contact, and adds its own gravity.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (CapsuleCollider))]
public class EmuAI : MonoBehaviour {
    // Emu Main Speeds
    public int StretchSpeed = 0;
    public float WalkSlowSpeed = 0.05F;
	public float WalkSpeed = 0.5F;
	public float RunSpeed = 1.5F;
	/// <summary>
	/// Written by the behaviour coroutines, mostly as negative values, so FixedUpdate moves the emu
	/// backward along its facing.
	/// </summary>
	public float EmuSpeed = 1.0F;
	
	// Emu Physics
	public float speed = 1.0F;
	public float gravity = 10.0F;
	
	// Emu Threats
	public float dangerRange = 80.0F;
	public float MinordangerRange = 120.0F;
	public Transform PlayerThreat;
	public Transform CarThreat;
	private Transform ImmediateThreat;
	public float LoopTime = 1.0F;
	
	// Emu Rotation Speed
	public float rotationSpeed = 5.0F;
	private float FlightAngle = 0.0F;
	private bool refreshing = false;
	
    // Emu Boundary Things
    public float maxVelocityChange = 1.0F;
    private bool grounded = false;

    // Emu Logic
    public GARROVIAVehicleManager Car;

    void Awake () {
        // Rotation is left to the script, and built-in gravity is off because FixedUpdate applies
        // its own.
        rigidbody.freezeRotation = true;
        rigidbody.useGravity = false;
		
        if (!PlayerThreat && GameObject.FindWithTag("Player"))
			PlayerThreat = GameObject.FindWithTag("Player").transform;
			
		if (!CarThreat && GameObject.FindWithTag("Car"))
			CarThreat = GameObject.FindWithTag("Car").transform;
			
		// Car must be assigned beforehand, since its vehicleActive is read here.
		if(Car.vehicleActive == true)
			ImmediateThreat = CarThreat;
		else if(Car.vehicleActive == false)
			ImmediateThreat = PlayerThreat;
			
		StartCoroutine(GoBlueyGo());
    }
	
	/// <summary>
	/// Re-picks the threat every LoopTime seconds and never exits; a later call ends at once, so
	/// only one loop runs.
	/// </summary>
	public IEnumerator GoBlueyGo()
	{
		if(refreshing)
			yield break;
		refreshing = true;
		
		while(true)
		{
			if(Car.vehicleActive == true)
				ImmediateThreat = CarThreat;
			else if(Car.vehicleActive == false)
				ImmediateThreat = PlayerThreat;
			
			yield return new WaitForSeconds(LoopTime);
		}
	}

	void FixedUpdate()
	{
	   if (grounded) {
           // Calculate how fast we should be moving
		   
           Vector3 targetVelocity = new Vector3(0, 0, EmuSpeed);
		
           targetVelocity = transform.TransformDirection(targetVelocity);
           targetVelocity *= speed;
           // Apply a force that attempts to reach our target velocity
           Vector3 velocity = rigidbody.velocity;
           Vector3 velocityChange = (targetVelocity - velocity);
           // Example: at rest with maxVelocityChange 1, a target z of -1.5 gives a change of -1,
           // so reaching full speed takes several steps.
           velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
           velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
           velocityChange.y = 0;
           rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
       }
	   
       // Scaled by mass, this gives a steady downward acceleration equal to gravity.
       rigidbody.AddForce (new Vector3 (0, -gravity * GetComponent<Rigidbody>().mass, 0));
       // Cleared each step, so driving needs a fresh contact from OnCollisionStay.
       grounded = false;
	}



    void OnCollisionStay () {
		grounded = true;
	}

    IEnumerator Start() {
	
		// Needs an Animation on this object or a child, with clips named Run, Walk, CautiousWalk
		// and Stretch.
		Animation animation = (Animation)GetComponentInChildren(typeof(Animation));
		
		animation.wrapMode = WrapMode.Loop;
		
        while (true) {
			float distanceFromThreat = Vector3.Distance(ImmediateThreat.position, transform.position);
			Vector3 ImmediateThreatDirection = CarThreat.position - transform.position;
			
			Quaternion targetRotate = Quaternion.LookRotation (ImmediateThreatDirection.normalized);    
			
			// The share of the turn toward the threat made on this pass
			float turnFraction = Mathf.Min (rotationSpeed * Time.deltaTime, 1);
			
			// Interpolate between current and calculated rotations
			transform.rotation = Quaternion.Lerp (transform.rotation, targetRotate, turnFraction);
			
			// Example with ranges 80 and 120: distance 150 relaxes, 100 walks cautiously and 50
			// runs, while exactly 80 or 120 starts nothing. The distance is the one measured at
			// the top of the pass.
			if(distanceFromThreat > MinordangerRange)
			{
				StartCoroutine(RelaxBluey());
			}
			
            yield return null;
			
			if(distanceFromThreat < MinordangerRange && 
				distanceFromThreat > dangerRange)
			{
				StartCoroutine(KeepYourEyesOpenBluey());
			}
			// FlightAngle is set every pass whatever the distance; RunBluey reads it as it starts,
			// so it always turns toward 12.
			FlightAngle = 12;
			
			yield return null;
	
			if(distanceFromThreat < dangerRange)
			{
				StartCoroutine(RunBluey());
			}
			FlightAngle = 120;
			
			yield return new WaitForSeconds(LoopTime);
        }
    }

    public IEnumerator RunBluey() {
	
		Animation animation = (Animation)GetComponentInChildren(typeof(Animation));
		// Each frame covers Time.deltaTime * 2 of the remaining turn, about 0.03 at 60 frames per
		// second.
		float RotationSpeed = 2.0F;
		
		Quaternion targetRotate = Quaternion.Euler(0, FlightAngle, 0);
		
		EmuSpeed = RunSpeed * -1;
		
		animation.CrossFade("Run", Random.Range(0.5F, 0.8F));
		
        // Running lasts between 0.1 and 6 times the Run clip length, turning toward FlightAngle each frame.
        for (float runTime = animation["Run"].length  * Random.Range(0.1F, 6.0F); runTime > 0; runTime -= Time.deltaTime) {
            transform.rotation = Quaternion.Slerp (transform.rotation, targetRotate, Time.deltaTime * RotationSpeed);
            yield return null;
        }
		Debug.Log("Run");
		
		yield return null;
		// The loop started in Awake is still running, so this call ends at once.
		StartCoroutine(GoBlueyGo());
	}

    public IEnumerator KeepYourEyesOpenBluey() {
	
		Animation animation = (Animation)GetComponentInChildren(typeof(Animation));
		
		FlightAngle = 180;
		// All running coroutines write EmuSpeed, so the latest write sets the speed.
		EmuSpeed = WalkSlowSpeed * -1;
		
		animation.CrossFade("CautiousWalk", Random.Range(0.5F, 2.5F));
		
        yield return new WaitForSeconds(animation["CautiousWalk"].length);
		EmuSpeed = StretchSpeed;
		
		Debug.Log("CautiousWalk");
		
		animation.CrossFade("Stretch", 0.2F);
		
        yield return new WaitForSeconds(animation["Stretch"].length);
		Debug.Log("Stretch");
		
		StartCoroutine(GoBlueyGo());
    }
	
    public IEnumerator RelaxBluey() {
	
		Animation animation = (Animation)GetComponentInChildren(typeof(Animation));
		
		EmuSpeed = WalkSpeed * -1;
		
		animation.CrossFade("Walk", Random.Range(0.5F, 2.5F)); 
		
        // EmuSpeed stays at the walking value afterwards until another coroutine changes it.
        yield return new WaitForSeconds(animation["Walk"].length);
		Debug.Log("Walk");
    }
}
