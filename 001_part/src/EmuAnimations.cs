/*
 * Runs an emu through an endless fixed cycle of Run, Walk, CautiousWalk and Stretch, each step
 * setting EmuSpeed and cross-fading its clip before waiting. FixedUpdate turns EmuSpeed into a
 * velocity change along the local z axis, clamped to maxVelocityChange per axis, only while
 * OnCollisionStay reports contact, and adds its own gravity every step.
 */
using UnityEngine;
using System.Collections;


[RequireComponent (typeof (Rigidbody))]
[RequireComponent (typeof (CapsuleCollider))]
public class EmuAnimations : MonoBehaviour {
    // Emu Main Speeds
    public int StretchSpeed = 0;
    public float WalkSlowSpeed = 1.0F;
	public float WalkSpeed = 0.1F;
	public float RunSpeed = 1.0F;
	public float EmuSpeed = 1.0F;
	
	// Emu Physics
	public float speed = 1.0F;
	public float gravity = 10.0F;
	
    // Emu Boundary Things
    public float maxVelocityChange = 1.0F;
    private bool grounded = false;

    void Awake () {
        rigidbody.freezeRotation = true;
        // Built-in gravity is off because FixedUpdate applies its own.
        rigidbody.useGravity = false;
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
           velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
           velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
           velocityChange.y = 0;
           rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
       }
	   
       rigidbody.AddForce (new Vector3 (0, -gravity * GetComponent<Rigidbody>().mass, 0));
       // Cleared each step, so driving needs continuing contact.
       grounded = false;
	}



    void OnCollisionStay () {
		grounded = true;
	}

    IEnumerator Start() {
	
		// Needs an Animation on this object or a child holding the four named clips.
		Animation animation = (Animation)GetComponentInChildren(typeof(Animation));
		
		animation.wrapMode = WrapMode.Loop;
		
        while (true) {
			
			// Run
			{
				EmuSpeed = RunSpeed * -1;
				
				animation.CrossFade("Run", Random.Range(0.5F, 0.8F));
				
				// Example: a 1-second Run clip gives a run of 0.1 to 6 seconds.
				yield return new WaitForSeconds(animation["Run"].length  * Random.Range(0.1F, 6.0F));
				Debug.Log("Run");
			}
			
			// Walk
			{
				EmuSpeed = WalkSpeed * -1;
				
				animation.CrossFade("Walk", Random.Range(0.5F, 2.5F)); 
				
				yield return new WaitForSeconds(animation["Walk"].length);
				Debug.Log("Walk");
			}
	
			// CautiousWalk
			{
				// Negative speeds move the emu backward along its facing.
				EmuSpeed = WalkSlowSpeed * -1;
				
				animation.CrossFade("CautiousWalk", Random.Range(0.5F, 2.5F));
				
				yield return new WaitForSeconds(animation["CautiousWalk"].length);
			}
			
			// Stretch
			{
				// Zero by default, so the emu stands still while stretching.
				EmuSpeed = StretchSpeed;
				
				Debug.Log("CautiousWalk");
				
				animation.CrossFade("Stretch", 0.2F);
				
				yield return new WaitForSeconds(animation["Stretch"].length);
				Debug.Log("Stretch");
			}
		}
    }
}
