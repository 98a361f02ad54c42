// Stand-in for the Standard Assets FPSWalker script (not available here): walks along the local x and z axes.
using UnityEngine;

public class FPSWalker : MonoBehaviour
{
	public float speed = 6;

	public void Update()
	{
		Vector3 direction = new Vector3( Input.GetAxis( "Horizontal" ), 0, Input.GetAxis( "Vertical" ) );
		transform.position += transform.TransformDirection( direction ) * speed * Time.deltaTime;
	}
}
