using UnityEngine;

[RequireComponent( typeof( WheelCollider ) )]
[System.Serializable]
public class Wheel : MonoBehaviour
{
	public bool steerable = false;
	public bool motorised = true;
	public bool affectedByHandbrake = true;
	public bool frontWheel;
	// By default it calculates the graphical wheel by reading
	// the collider settings, however this results in a delay for
	// the graphical wheel compared to the physics.
	// That is why it is possible to specify a transform that
	// will be used as the graphical wheel to get rid of the delay.
	public Transform graphicalWheel;

	Quaternion originalRotation ;
	float accumulatedSpin ;

	private WheelCollider wheelCollider ;
	float sideStiffnessSpeed;

	// Use this for initialization
	public void Start()
	{
		wheelCollider = (WheelCollider)collider;

		if ( graphicalWheel == transform )
		{
			Debug.Log( "The graphical wheel may not reference the wheel itself. Otherwise the simulation will behave wrong." );

		}
		if ( graphicalWheel )

		{
			originalRotation = graphicalWheel.localRotation ;
		}
	}

	public void UpdateWheel( float handbrake, float motor, float brake, float steer, Vector3 relativeCarVelocity )
	{

		// Exert a breaking force whenever the wheel is affected by the handbrake
		// and the handbrake is pulled.
		if ( motorised )
			wheelCollider.motorTorque = motor;

		// The larger of handbrake and foot brake wins, and only on wheels the handbrake affects.
		if ( affectedByHandbrake && handbrake > brake )
			brake = handbrake;

		wheelCollider.brakeTorque = brake;

		if ( steerable )
			wheelCollider.steerAngle = steer;
		else
			steer = 0;

		AdjustFriction( brake, relativeCarVelocity );

		UpdateGraphicalWheel( steer );

	}
	public void AdjustFriction( float brake, Vector3 relativeCarVelocity )
	{

		float slip = 0;


		WheelHit hit = new WheelHit();

		// Without ground contact slip stays 0. The sign is flipped for front wheels.
		if ( wheelCollider.GetGroundHit( out hit ) )
			slip = hit.forwardSlip * ( !frontWheel ? 1 : -1 ) ;

		// Use squared slip to get more fine grained response.
		// Without squaring a 0.5 slip value would create 0.5 rather than
		// then expected 0.25
		slip = Mathf.Abs( slip ) * slip;

		// Note: If it is really slippery with large slip values (taking corners)
		// then the car will get less control...
		float slipStiffness = 1;

		// Only positive slip above 0.1 loosens grip. A raw slip of 0.5 squares to 0.25, giving
		// stiffness 1/3.5, about 0.29.
		if ( slip > 0.1f )
		{
			slipStiffness = 1 / ( slip * 10 + 1 );
			slipStiffness = Mathf.Clamp01( slipStiffness );

			// WheelFrictionCurve is a struct, so it must be copied, changed and assigned back.
			WheelFrictionCurve forwardFriction = wheelCollider.forwardFriction;
			forwardFriction.stiffness = slipStiffness;
			wheelCollider.forwardFriction = forwardFriction;

			// Sideways grip falls with the fourth power, so 0.29 gives about 0.007.
			WheelFrictionCurve sidewaysFriction = wheelCollider.sidewaysFriction;
			sidewaysFriction.stiffness = Mathf.Pow( slipStiffness, 4 );
			wheelCollider.sidewaysFriction = sidewaysFriction;
		}
		else
		{
			WheelFrictionCurve forwardFriction = wheelCollider.forwardFriction;
			forwardFriction.stiffness = 1;
			wheelCollider.forwardFriction = forwardFriction;

			WheelFrictionCurve sidewaysFriction = wheelCollider.sidewaysFriction;
			sidewaysFriction.stiffness = 1;
			wheelCollider.sidewaysFriction = sidewaysFriction;
		}

	}

	// Does exactly the same as non graphizal wheel handling 
	// when there is no graphizal wheel, but on the graphical
	// wheel are the updates applied directly which has
	// a lower latency.
	public void UpdateGraphicalWheel( float steer )
	{
		if ( graphicalWheel == null )
			return;

		// Converts rpm to degrees per frame. 60 rpm is 360 degrees per second.
		accumulatedSpin += wheelCollider.rpm / 60 * 360 * UnityEngine.Time.deltaTime;
		// Wraps into 0..360 so the angle does not grow without bound.
		accumulatedSpin = Mathf.Repeat( accumulatedSpin, 360 );

		// Spin about local x and steer about y, both relative to the rotation saved at Start.
		Quaternion rotation = originalRotation * Quaternion.Euler( accumulatedSpin, steer, 0 );

		graphicalWheel.localRotation = rotation ;
	}
}
