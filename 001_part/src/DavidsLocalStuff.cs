/*
 * Every frame, spins the object about its own X, Y and Z axes and moves it along them. The rates
 * are in degrees and units per second, scaled by frame time.
 */
using System;
using UnityEngine;

[Serializable]
public class DavidsLocalStuff : MonoBehaviour
{
	/// <summary>
	/// Rotation rates in degrees per second. For example, 45 at 60 fps gives 0.75 degrees per
	/// frame.
	/// </summary>
	public float angleX = 45;
	public float angleY = 45;
	public float angleZ = 45;
	public float translateX = 1;
	public float translateY = 1;
	public float translateZ = 1;
	public void Update()
	{
		// Each axis is read through TransformDirection after the previous turn, so later rotations
		// use the already-turned axes.
		transform.RotateAround(transform.TransformDirection(Vector3.right), angleX * Mathf.Deg2Rad * Time.deltaTime);
		transform.RotateAround(transform.TransformDirection(Vector3.up), angleY * Mathf.Deg2Rad * Time.deltaTime);
		transform.RotateAround(transform.TransformDirection(Vector3.fwd), angleZ * Mathf.Deg2Rad * Time.deltaTime);
		// The movement also follows the local axes, so the path curves as the object rotates.
		transform.position += transform.TransformDirection(Vector3.right) * translateX * Time.deltaTime;
		transform.position += transform.TransformDirection(Vector3.up) * translateY * Time.deltaTime;
		transform.position += transform.TransformDirection(Vector3.fwd) * translateZ * Time.deltaTime;
	}
}
