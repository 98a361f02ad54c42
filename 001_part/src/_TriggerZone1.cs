/*
 * Hidden trigger volume that swaps detail levels: entering activates LOD and deactivates LOD1,
 * leaving does the reverse, and each logs one frame later.
 */
using UnityEngine;
using System.Collections;

public class _TriggerZone1 : MonoBehaviour {

	public GameObject LOD1;
	public GameObject LOD;

	void Start () 
	{
	    renderer.enabled = false;
	}

	public IEnumerator OnTriggerEnter () 
	{
		LOD.SetActiveRecursively(true);
		LOD1.SetActiveRecursively(false);
		
		yield return null;
	    print ("Player has entered HiRes Zone");
	}

	public IEnumerator OnTriggerExit () 
	{
		LOD1.SetActiveRecursively(true);
		LOD.SetActiveRecursively(false);
		
		yield return null;
	    print ("Player has entered MediumRes Zone");
	}
}
