using UnityEngine;
using System.Collections;

//This script is to be attached to the script attachment object containing the many cameras. It makes these cameras readier for accepting animations and transitions.
//It also handles user input and will customise each cutscene and cutscene camera instantiated in a specific way depnding on what is pressed and when.
[System.Serializable]
public class CutsceneCameraManager : MonoBehaviour
{
	//The timer for the cutscene camera.
	public int Predefined_Wait_Time2 = 5;
	//Declare a transform for setting the cutscene camera.
  public Transform CutsceneCamera;

	/// <summary>
	/// After the wait, the cutscene camera is spawned and this object destroys itself.
	/// </summary>
	public  IEnumerator  Start()
	{

	  //This variable makes the code wait for some seconds, with which the future code will be executed.
	  yield return new WaitForSeconds(Predefined_Wait_Time2);

	  //Will instantiate a new cutscene cutscene camera and then destroy the parent of that object.
	  Instantiate (CutsceneCamera,transform.position, transform.rotation);
	  Destroy (gameObject);  
	}

	public void Update ()
	{
		//Check for any player input/interactions in the game world.
	  if (Input.anyKeyDown || Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0 )
	    {
	      // Any key or mouse movement before the wait ends destroys the object. This stops the
	      // coroutine, so the camera never spawns.
	      Destroy(gameObject);
	    }
	}
}
