using UnityEngine;

//Class to manage the transition between an on foot and an in car view while preserving vehicle momentum.
[System.Serializable]
public class GARROVIAVehicleManager : MonoBehaviour
{
	//Declare instance variables for all relevant game objects.
	public GameObject fpsWalker;
	public GameObject playerCam;
	public GameObject vehicle;
	public GameObject vehicleCam;

	/// <summary>
	/// vehiclew1 to vehiclew4 must carry a WheelCollider and vehiclew5 a SteeringWheel, or the
	/// casts below fail.
	/// </summary>
	public GameObject vehiclew1;
	public GameObject vehiclew2;
	public GameObject vehiclew3;
	public GameObject vehiclew4;
	public GameObject vehiclew5;

	//Flag that can be manipulated to determine whether the player is in the vehicle or is in his standard on foot view.
	public bool vehicleActive = false;

	//Set up basic onPress script that will detect player input indicating that they wish to get into or get out of the vehicle.
	public void Update()
	{
	  //If in the vehicle the player will press P and if they are outside the car but in the immediate area the P will allow them back in.


	  //If active, switch off the rendering for the car camera, switch off the fps mouselook script and enable the playercam whilst switching active to false.
	  //Also need to stop the car from moving forward once the player is out there for immersion.
	  if (Input.GetKeyDown( "p" ))
	    {
	      // P toggles between driving and walking.
	      if (vehicleActive)
        {
	        // A kinematic body is no longer moved by physics, so the car stays where it was left.
	        // Trigger wheels stop making contact.
	        vehicleActive = false;
	        ((Camera)vehicleCam.GetComponent(typeof(Camera))).enabled = false;

	        ((Car)vehicle.GetComponent(typeof(Car))).enabled = false;
	        ((RestartWhenStuck)vehicle.GetComponent(typeof(RestartWhenStuck))).enabled = false;
	        ((Rigidbody)vehicle.GetComponent(typeof(Rigidbody))).isKinematic = true;
	        ((WheelCollider)vehiclew1.GetComponent(typeof(WheelCollider))).isTrigger = true;
	        ((WheelCollider)vehiclew2.GetComponent(typeof(WheelCollider))).isTrigger = true;
	        ((WheelCollider)vehiclew3.GetComponent(typeof(WheelCollider))).isTrigger = true;
	        ((WheelCollider)vehiclew4.GetComponent(typeof(WheelCollider))).isTrigger = true;
	        ((SteeringWheel)vehiclew5.GetComponent(typeof(SteeringWheel))).enabled = false;

	        fpsWalker.active = true;
	        playerCam.active = true;

	        // The walker is placed 4 units along world x, not relative to the car's facing.
	        fpsWalker.transform.position = vehicle.transform.position + new Vector3(4,0,0);
	        Component mouseLook = fpsWalker.GetComponent("MouseLook");
	        // This needs a public field named rotationX on MouseLook. It turns the walker to face
	        // the car's heading.
	        mouseLook.GetType().GetField("rotationX").SetValue(mouseLook, vehicle.transform.eulerAngles.y);
	      }
	      else
	      {
	        // Wheels become solid again before the body turns non-kinematic, so physics resumes
	        // with the wheel colliders solid.
	        vehicleActive = true;

	        ((Camera)vehicleCam.GetComponent(typeof(Camera))).enabled = true;
	        ((Car)vehicle.GetComponent(typeof(Car))).enabled = true;
	        ((RestartWhenStuck)vehicle.GetComponent(typeof(RestartWhenStuck))).enabled = true;
	        ((WheelCollider)vehiclew1.GetComponent(typeof(WheelCollider))).isTrigger = false;
	        ((WheelCollider)vehiclew2.GetComponent(typeof(WheelCollider))).isTrigger = false;
	        ((WheelCollider)vehiclew3.GetComponent(typeof(WheelCollider))).isTrigger = false;
	        ((WheelCollider)vehiclew4.GetComponent(typeof(WheelCollider))).isTrigger = false;
	        ((SteeringWheel)vehiclew5.GetComponent(typeof(SteeringWheel))).enabled = true;

	        ((Rigidbody)vehicle.GetComponent(typeof(Rigidbody))).isKinematic = false;

	        // Driving hides the walker and its camera.
	        fpsWalker.active = false;
	        playerCam.active = false;

	      }
	    }
	}
}
