/*
 * Hidden trigger volume that switches between two detail levels: entering activates LOD1 and
 * deactivates LOD2, and leaving reverses it.
 */
using UnityEngine;
using System.Collections;

public class _TriggerZone2 : MonoBehaviour {

	public GameObject LOD1;
	public GameObject LOD2;

	void Start () 
	{
	    renderer.enabled = false;
	    // LOD2 must be assigned, since Start reads its name and position.
	    print(LOD2.name + " exists at " + LOD2.name + " " + LOD2.transform.position);
	}

	public IEnumerator OnTriggerEnter () 
	{
		LOD1.SetActiveRecursively(true);
		LOD2.SetActiveRecursively(false);
		
		// The messages print one frame after the swap.
		yield return null;
	    print ("Player has entered LOD1 Zone which exists at " + LOD2.transform.position);
	    print ("Player has entered MediumRes Zone");
	}

	public IEnumerator OnTriggerExit () 
	{
		LOD2.SetActiveRecursively(true);
		LOD1.SetActiveRecursively(false);
		
		yield return null;
	    print ("Player has entered LOD2 Zone which exists at " + LOD2.transform.position);
	    print ("Player has entered LoRes Zone");
	}
}
