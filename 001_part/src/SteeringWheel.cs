/*
 * Turns the wheel one degree per physics step while a or d is held.
 */
using System;
using UnityEngine;

[Serializable]
public class SteeringWheel : MonoBehaviour
{
	public void FixedUpdate()
	{
		if(Input.GetKey("a"))
			transform.Rotate(0, -1, 0);
		if(Input.GetKey("d"))
			transform.Rotate(0, 1, 0);
	}
}
