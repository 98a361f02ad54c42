using UnityEngine;

[System.Serializable]
public class RestartWhenStuck : MonoBehaviour
{
	public float stuckTimeLimit = 5;
	public Transform startPosition;
	float stuckTime = 0;
	Component[] wheels;

	// Use this for initialization
	public void Main()
	{
		wheels = GetComponentsInChildren( typeof( WheelCollider ) );

	}


	// Update is called once per frame
	public void Update()
	{
		// The timer resets only while grounded and not stuck, so an airborne car also counts
		// toward a reset.
		if ( IsAnyWheelGrounded() && !IsCarStuck() )
		{
			stuckTime = 0;
			return;
		}

		stuckTime += UnityEngine.Time.deltaTime;

		if ( stuckTime > stuckTimeLimit )
		{
			ResetCar();
			stuckTime = 0;
		}
	}

	public bool IsCarStuck()
	{
		float rpm = 0;
		foreach ( WheelCollider wheel in wheels )
		{
			rpm += Mathf.Abs( wheel.rpm );
		}
		// With no wheels this is 0/0, which gives NaN. NaN > 10 is false, so the car never counts
		// as stuck.
		rpm /= wheels.Length ;

		bool stuck = rpm  > 10;

		// Extra check to detect when wheels spin in the air.
		// The rpm does not decrease in that case.
		if ( stuck )
		{
			// Stuck means the wheels average over 10 rpm while the body moves slower than 0.1 m/s.
			stuck = rigidbody.velocity.sqrMagnitude < 0.01f;
		}

		return stuck;
	}

	public bool IsAnyWheelGrounded()
	{
		foreach ( WheelCollider wheel in wheels )
		{
			if ( wheel.isGrounded )
				return true;
		}
		return false;
	}

	public void ResetCar()
	{

		if ( startPosition )
		{
			transform.position = startPosition.position;
			transform.rotation = startPosition.rotation;
		}
		else
		{
			// Without a start position the car is lifted 3 units and set level.
			transform.position += new Vector3( 0, 3, 0 );
			transform.rotation = Quaternion.identity;
		}

		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
}
