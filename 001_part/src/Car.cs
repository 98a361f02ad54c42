/*
 * Drives a rigidbody car from player input on every physics step. Start must run first: it fills
 * wheels with the child Wheel components and lowers the centre of mass. FixedUpdate averages the
 * rpm of the motorised wheels and turns it into a motor rpm and an available torque. It then
 * decides between throttle and brake and passes the chosen values to each Wheel through
 * UpdateWheel. ApplyDownPressure adds a downward acceleration that grows with speed, with its
 * point of application shifted sideways by the smoothed slip.
 */
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour
{
	public float motorMinTorque = 300;
	public float motorMaxTorque = 475;
	public float motorRpmRange = 6000;
	public float brakeStrength = 100;
	public float handBrakeStrength = 400;
	public float lowSpeedSteerAngle = 45;
	public float highSpeedSteerAngle = 10;
	public float highSpeed = 100;
	public float massCenterY = -0.1f;
	public float downPressureFactor = 0.5f;
	float minRpm = 1500 * 0;
	float gearRatio = 1;
	public float differentialRatio = 3.42f;
	public GUIText uiSpeed;
	public GUIText uiMotorRpm;

	float curMotorRpm = 0;
	float smoothSidewaysSlip = 0;
	float smoothForwardSlip = 0;
	float maxDownPressureForce = -1500;

	Component[] wheels;

	public void Start()
	{
		wheels = GetComponentsInChildren( typeof( Wheel ) );
		rigidbody.centerOfMass = new Vector3( 0, massCenterY, 0 );
	}

	public void FixedUpdate()
	{
		// Converts m/s to km/h, so 10 m/s gives 36.
		float kmh = rigidbody.velocity.magnitude * 3600 / 1000;
		float brake = 0;

		if ( Input.GetButton( "Jump" ) )
			brake = handBrakeStrength;

		float rpm = ComputeRpmFromWheels();

		// Lerp clamps its factor to 0..1, so at or above highSpeed the angle stays at 10; with the
		// defaults, 50 km/h gives 27.5 degrees.
		float steerAngle = Mathf.Lerp( lowSpeedSteerAngle, highSpeedSteerAngle, kmh / highSpeed );

		float steer = Input.GetAxis( "Horizontal" );
		float steerAmount = steer * steerAngle;

		ApplyDownPressure();

		float motorTorque = 0;
		float brakeTorque = 0;
		float pedal = Input.GetAxis( "Vertical" );
		// Besides returning the torque, this call sets curMotorRpm, which the rpm label shows.
		float maxTorque = ComputeAxisTorque( Mathf.Abs( pedal ) );
		// Whenever brake is negative and the vehicle is moving, apply brakes.
		// Same for positive throttle.
		if ( Mathf.Abs( pedal ) > 0.1f )
		{
			// gearRatio is positive.
			if ( rpm * pedal < 0 )
			{
				// Reached when the pedal and the averaged wheel rpm have opposite signs, for
				// example rpm 200 with pedal -1. Pulling back on a car that is rolling forward
				// therefore brakes it instead of driving it in reverse.
				brakeTorque = brakeStrength;
			}
			else
			{
				motorTorque = pedal * maxTorque;
			}
		}

		// Transform world velocity to local coords of the car
		Vector3 localVelocity = Quaternion.Inverse( rigidbody.rotation ) * rigidbody.velocity;

		foreach ( Wheel wheel in wheels )
		{
			wheel.UpdateWheel( brake, motorTorque, brakeTorque, steerAmount, localVelocity );
		}

		if ( uiSpeed != null )
			uiSpeed.text = kmh.ToString( "f1" ) + "\tkm/h";

		if ( uiMotorRpm != null )
			uiMotorRpm.text = curMotorRpm.ToString( "f0" ) + "\trpm";
	}

	public void ApplyDownPressure()
	{
		int groundedWheels = 0;

		float sidewaysSlip = 0;
		float forwardSlip = 0;

		foreach ( Wheel wheel in wheels )
		{
			if ( ( (WheelCollider)wheel.collider ).isGrounded )
			{
				groundedWheels++;
				WheelHit hit = new WheelHit();

				WheelCollider wheelCollider = (WheelCollider)wheel.collider;
				wheelCollider.GetGroundHit( out hit );
				sidewaysSlip += hit.sidewaysSlip;
				forwardSlip += hit.forwardSlip;
			}
		}

		if ( groundedWheels != 0 )
		{
			sidewaysSlip /= groundedWheels;
			forwardSlip /= groundedWheels;
		}

		float t = Time.deltaTime * 5;
		smoothSidewaysSlip = Mathf.Lerp( smoothSidewaysSlip, sidewaysSlip, t );
		smoothForwardSlip = Mathf.Lerp( smoothForwardSlip, forwardSlip, t );
		if ( groundedWheels != 0 )
		{
			Vector3 pressureVector = new Vector3( 0, 0, 0 );
			// The force grows with speed to the power 1.2. Because the value is negative, Max caps
			// its size at maxDownPressureForce.
			pressureVector.y = Mathf.Pow( rigidbody.velocity.magnitude, 1.2f ) * -1 * downPressureFactor;
			pressureVector.y = Mathf.Max( pressureVector.y , maxDownPressureForce);

			Vector3 pressurePosition = new Vector3( 0, 0, 0 );
			pressurePosition.x = smoothSidewaysSlip / 5;
			// Squares the scaled slip and flips its sign, so a slip of 1 becomes 0.2 and then
			// -0.04.
			pressurePosition.x = Mathf.Sign( pressurePosition.x ) * -1 * pressurePosition.x * pressurePosition.x;
			// Casts the car's collider to BoxCollider, so the car needs one.
			float halfWidth = ( (BoxCollider)collider ).size.x / 2;
			pressurePosition.x = Mathf.Clamp( pressurePosition.x, -halfWidth, halfWidth );

			Vector3 worldPressurePosition = rigidbody.position + rigidbody.rotation * pressurePosition ;
			pressureVector = transform.TransformDirection( pressureVector );
			rigidbody.AddForceAtPosition( pressureVector, worldPressurePosition, ForceMode.Acceleration );
		}

	}

	public float MotorTorqueCurve( float motorrpm )
	{
		// Maps 0..motorRpmRange onto -1..1, so normSq peaks at mid range. With the defaults, 3000
		// rpm gives 475 and 0 or 6000 rpm gives 300.
		float norm = motorrpm / motorRpmRange * 2 - 1;
		float normSq = 1 - norm * norm;
		return Mathf.Lerp( motorMinTorque, motorMaxTorque, normSq );
	}

	public float ComputeAxisTorque( float accelPedal )
	{
		float rpm = Mathf.Abs( ComputeRpmFromWheels() );
		ComputeMotorRpm( rpm );
		float maxTorque = accelPedal * MotorTorqueCurve( curMotorRpm );
		return maxTorque / gearRatio / differentialRatio;
	}

	public void ComputeMotorRpm( float rpm )
	{
		// Motor rpm is the wheel rpm scaled by both ratios and capped at motorRpmRange.
		curMotorRpm  = rpm * gearRatio * differentialRatio ;
		curMotorRpm = Mathf.Min( curMotorRpm, motorRpmRange );
	}

	public float ComputeRpmFromWheels()
	{
		float rpm  = 0;
		int motorWheelCount = 0;
		foreach ( Wheel wheel in wheels )
		{
			// Take average, since drive is different in
			// proportion to the motor torque.
			// Left and right wheel (rear for forward drive) should have
			// the same rpm though.
			if ( wheel.motorised )
			{
				rpm  += ( (WheelCollider)wheel.collider ).rpm;
				motorWheelCount++;
			}
		}
		// With no motorised wheels the result stays 0.
		if ( motorWheelCount != 0 )
			rpm /= motorWheelCount;

		return rpm ;
	}


}
