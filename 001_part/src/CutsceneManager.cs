using UnityEngine;
using System.Collections;

//This script is to be attached to the script attachment object containing the many cameras. It makes these cameras readier for accepting animations and transitions.
[System.Serializable]
public class CutsceneManager : MonoBehaviour
{
	//This script will affect the gameobjects that exist in the hierarchy only when the game is started.
	//It also handles user input and will customise each cutscene and cutscene camera instantiated in a specific way depnding on what is pressed and when.
	public int Predefined_Wait_Time1 = 5;
	public Transform CountdownToCutscene;

	public void Start () 
	{
		// Started once. The coroutine runs for the life of this object.
		StartCoroutine( ManageCutscene() ); //Moved to outside of Update() function.
		//Only needs to run once per game.
	}

	public IEnumerator ManageCutscene() 
	{
		// Never ends, so a new CountdownToCutscene is spawned every Predefined_Wait_Time1 seconds.
		while ( true )
		{
			//This variable makes the code wait for some seconds, with which the future code will be executed.
	    yield return new WaitForSeconds(Predefined_Wait_Time1);
				Instantiate(CountdownToCutscene,transform.position,transform.rotation);
		}
	}
}
