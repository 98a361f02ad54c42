using UnityEngine;
using System.Collections;



//just an example of how to animate a transform with a noise instance.
//this example also shows how to create norm`d output of noise so that it only generates values 0..1 you can then scale; 
[System.Serializable]
[AddComponentMenu("Noise/Transform Rotation")]
public class NoiseRotation : MonoBehaviour {
	public float speed = 1.0f;

	/// <summary>
	/// Noise spans -0.5..0.5, so it is scaled by twice this range. A value of 30 swings plus or
	/// minus 30 degrees.
	/// </summary>
	public Vector3 angularRange = new Vector3(30,30,30);

	private Quaternion baseRotation;

	public IEnumerator Start ()
	{

	  // Noise is applied relative to this rotation, read once at start.
	  baseRotation = transform.localRotation; 

	  yield return new WaitForSeconds(.10f);

	  // Destroying the component after 0.1 seconds ends the shaking, leaving the last rotation.
	  Destroy(this);

	}

	//assuming the script is attached to an empty gameobject child of the mesh the noise will be applied to.
	public void Update ()
	{
    	//create a random value for each dimension using our fractal method
   		Vector3 noise = SmoothRandom.GetVector3( speed );
	
    	// the value will at best be centered on 0.5 and go -.5 to .5 on each axis, so adjust it
    	noise -= new Vector3(0.5f,0.5f,0.5f);
    	
    	//then scale to the angular output we want.
    	noise = Vector3.Scale(noise,angularRange *2);
    	
    	//convert those euler angles to a quaternion rotation
    	Quaternion rotation = Quaternion.Euler(noise);
    	
    	//compare the result with our base assuming this rotation is relative to the base rotation as a starting  place.
    	transform.localRotation = baseRotation*rotation;
	}
}
