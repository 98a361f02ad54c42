/*
 * Hidden fence that turns any colliding object 180 degrees and shows itself until five seconds
 * after contact ends, except for the two named emu prefabs.
 */
using UnityEngine;
using System.Collections;

public class OutBackFence : MonoBehaviour {

	void Start () 
	{
    	renderer.enabled = false;
	}

   void OnCollisionEnter(Collision entity) 
   {
		if(entity.transform.name == "BlueyPREFAB")
			renderer.enabled = false;
		else if(entity.transform.name == "BlueyAIPREFAB")
			renderer.enabled = false;
		else
			renderer.enabled = true;
			
		entity.transform.Rotate(0, 180, 0);
   }
   
   public IEnumerator OnCollisionExit () 
   {
        yield return new WaitForSeconds(5.0F);
    	renderer.enabled = false;
   }
}
