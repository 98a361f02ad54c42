/*
 * Switches between driving the car and walking when the o key is released. walkerActive records
 * which mode is live, and each release flips it. Each switch enables one set of camera, mouse-look
 * and controller components and disables the other. Switching to walking also puts the walker at
 * the car's position and turns it to the car's heading. It then re-arms the trigger zone, shows
 * the eject text and deactivates this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Eject : MonoBehaviour
{
	public GameObject FPWalker;
	public FPSWalker FPSController;
	public GameObject FPSMouselook;
	public GameObject FPSMouselookCam;
	public GameObject Player;
	public GameObject Origion;
	public GameObject Car;
	public GameObject CarCam;
	public GameObject TriggerZone;
	public Car Engine;
	public GUIText Ejectinstructions;
	/// <summary>
	/// False means driving, so the first release switches to walking.
	/// </summary>
	private bool walkerActive = false;
	public void Update()
	{
		if(Input.GetKeyUp("o"))
		{
			if(walkerActive)
			{
				walkerActive = false;

				((Camera)FPSMouselookCam.GetComponent(typeof(Camera))).enabled = false;
				((MouseLook)FPSMouselookCam.GetComponent("MouseLook")).enabled = false;
				((MouseLook)FPSMouselook.GetComponent("MouseLook")).enabled = false;
				((CharacterController)FPSMouselook.GetComponent(typeof(CharacterController))).enabled = false;
				Engine.active = true;
				CarCam.active = true;
				FPSController.enabled = false;
				FPWalker.transform.position = this.Car.transform.position;
				((MouseLook)FPWalker.GetComponent("MouseLook")).rotationX = this.Car.transform.eulerAngles.y;
			}else
			{
				walkerActive = true;

				((Camera)FPSMouselookCam.GetComponent(typeof(Camera))).enabled = true;
				((MouseLook)FPSMouselookCam.GetComponent("MouseLook")).enabled = true;
				((MouseLook)FPSMouselook.GetComponent("MouseLook")).enabled = true;
				((CharacterController)FPSMouselook.GetComponent(typeof(CharacterController))).enabled = true;
				Engine.active = false;
				CarCam.active = false;
				FPSController.enabled = true;
				FPWalker.transform.position = this.Car.transform.position;
				((MouseLook)FPWalker.GetComponent("MouseLook")).rotationX = this.Car.transform.eulerAngles.y;
				TriggerZone.active = true;
				gameObject.active = false;
				Ejectinstructions.active = true;
				Engine.enabled = false;
				// Putting the body to sleep keeps the parked car from drifting after its engine is
				// disabled.
				Car.rigidbody.Sleep();
			}
		}
	}
}
