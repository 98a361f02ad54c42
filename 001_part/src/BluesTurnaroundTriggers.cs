using UnityEngine;

//This script is to be attached to the script attachment object containing a trigger that can be set off by characters to animate them or the camera.
[System.Serializable]
public class BluesTurnaroundTriggers : MonoBehaviour
{
	//Will turn the npcs for the truck pursuit cutscene around so they face away from the player.
	// Use this for initialization. Can set this property at start so as to disable visibility of the triggers in the Editor screen.
	public void Start() { renderer.enabled = false; } //or = true to re-enable

	//When a trigger is hit, the relevant npc models will be rotated 120 degrees on the y-axis.
	public void OnTriggerEnter(Collider entity)
	{

		// Names must match exactly. An instantiated clone carries a "(Clone)" suffix and is
		// ignored.
		if(entity.transform.name == "BlueyPREFAB" || entity.transform.name == "BlueyAIPREFAB")
		{
			// Rotate is relative, so each entry turns the character another 120 degrees.
			entity.transform.Rotate(0,120,0);
		}
	}
}
