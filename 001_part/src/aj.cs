/*
 * Shows the instructions while a Player-tagged collider is inside this trigger and hides them when
 * it leaves. Start puts the car's body to sleep first.
 */
using System;
using UnityEngine;

[Serializable]
public class aj : MonoBehaviour
{
	public GameObject FPSController;
	public GameObject FPSMouselook;
	public GameObject FPSMouselookCam;
	public Car Engine;
	public GameObject Eject;
	public GameObject Car;
	public Camera CarCam;
	public GUIText instructions;
	public GUIText Ejectinstructions;
	public void Start()
	{
		// Below a speed of 0.5 the body may sleep, so the car settles instead of creeping.
		Car.rigidbody.sleepVelocity = 0.5f;
		Car.rigidbody.Sleep();
	}
	public void OnTriggerEnter(Collider other)
	{
		if(other.transform.CompareTag("Player"))
		{
			Debug.Log("InZone");
			instructions.active = true;
		}
	}
	public void OnTriggerExit(Collider other)
	{
		if(other.transform.CompareTag("Player"))
		{
			Debug.Log("OutZone");
			instructions.active = false;
		}
	}
}
