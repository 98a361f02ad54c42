using UnityEngine;
using System.Collections;


[System.Serializable]
[AddComponentMenu("Noise/Transform Position")]
public class NoiseMove : MonoBehaviour
{

	public float speed = 1.0f;
	public Vector3 moveSize = Vector3.one;

	private Vector3 basePosition = new Vector3();

	public IEnumerator Start ()
	{

  		// The base is read once, so the noise offsets around the starting position.
  		basePosition = transform.localPosition; // note that these are evaluated at start of game

  		yield return new WaitForSeconds(.10f);

  		// The component removes itself after 0.1 seconds. The shaking stops then, and the object
  		// keeps its last offset.
  		Destroy(this);  

	}

	//just an example of how to animate a transform with a noise instance.
	//few things to note, this is not completely a good template as local calcuations may apply to some situations. And I did not do any error checking, matrix identity etc.
	//because there can be multiple of this animation you will want to add the base transform to the result, or use the start function to get the base position to add to the
	//results.
	//this example also shows how to create norm`d output of noise so that it only generates values 0..1 you can then scale; 
	//assuming the script is attached to an empty gameobject child of the mesh the noise will be applied to.
	public void Update ()
	{
    	//create a random value for each dimension using our fractal method
    	Vector3 noise = SmoothRandom.GetVector3( speed );

    	// the value will at best be centered on 0.5 and go -.5 to .5 on each axis so adjust it
    	noise -= new Vector3(0.5f,0.5f,0.5f);

    	// and finally scale each axis according to amount we want to move it.
    	noise = Vector3.Scale(moveSize,noise);

    	//change the transforms local position.
    	transform.localPosition = noise + basePosition;
	}
}
