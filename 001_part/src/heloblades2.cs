/*
 * Spins the object by Bladespeed degrees per second on each axis, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class heloblades2 : MonoBehaviour
{
	public Vector3 Bladespeed;
	public void Update()
	{
		transform.Rotate(Bladespeed * Time.deltaTime);
	}
}
