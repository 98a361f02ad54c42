/*
 * Spins this object by Bladespeed degrees per second until a key press or mouse movement destroys
 * it.
 */
using UnityEngine;

public class CutsceneCamera2 : MonoBehaviour {

	public Vector3 Bladespeed;

	void Update () {
		transform.Rotate(Bladespeed*Time.deltaTime);

		if(Input.anyKeyDown || Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
			Destroy(this.gameObject);
	}
}
