// Stand-in for the Standard Assets MouseLook script (not available here): turns the object's local yaw with the mouse.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 15;
	// The yaw in degrees; callers set it to face a heading.
	public float rotationX = 0;

	public void Update()
	{
		rotationX += Input.GetAxis( "Mouse X" ) * sensitivityX;
		transform.localRotation = Quaternion.Euler( 0, rotationX, 0 );
	}
}
