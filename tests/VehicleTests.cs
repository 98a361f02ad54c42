/*
 * Checks the car on levels 0 and 1: drive and brake torque, steering, grip under slip, the dials,
 * the reset of a stuck car, and switching between the car and the walker. Wheel state such as rpm,
 * slip and grounding is written straight onto the WheelColliders. Each assertion then reads what
 * the scripts wrote back during the following frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleTests : LevelTest
{
	static WheelCollider Wheel( string name ) { return Get<WheelCollider>( name ); }

	[Fact]
	public void CarDrivesSteersAndShowsSpeedAndRpm()
	{
		Load( 0 );
		Input.axes[ "Vertical" ] = 1;
		Frames( 1 );
		// Only the rear wheels are driven: full throttle gives them torque, while the front-left
		// wheel stays at zero.
		Assert.Equal( 87.7, Wheel( "WheelRL" ).motorTorque, 1 );
		Assert.Equal( 0, Wheel( "WheelFL" ).motorTorque );

		Wheel( "WheelRL" ).rpm = Wheel( "WheelRR" ).rpm = 1000;
		Find( "Car" ).rigidbody.velocity = new Vector3( 0, 0, 10 );
		Input.axes[ "Horizontal" ] = 1;
		Frames( 1 );
		Assert.Equal( 137.9, Wheel( "WheelRR" ).motorTorque, 1 );
		Assert.Equal( "3420\trpm", Get<GUIText>( "Rpm" ).text );
		// At 10 units a second the speed reads 10 × 3.6 = 36.0 km/h.
		Assert.Equal( "36.0\tkm/h", Get<GUIText>( "Speed" ).text );
		Assert.Equal( 32.4, Wheel( "WheelFR" ).steerAngle, 1 );
		Assert.Equal( 0, Wheel( "WheelRL" ).steerAngle );
	}

	[Fact]
	public void PedalAgainstTheSpinBrakesAndHandbrakeHoldsOnlyItsWheels()
	{
		Load( 0 );
		Wheel( "WheelRL" ).rpm = Wheel( "WheelRR" ).rpm = 100;
		Input.axes[ "Vertical" ] = -1;
		Frames( 1 );
		// With the wheels spinning forward at 100 rpm, a reverse pedal turns into braking instead
		// of motor torque.
		Assert.Equal( 100, Wheel( "WheelRL" ).brakeTorque );
		Assert.Equal( 0, Wheel( "WheelRL" ).motorTorque );

		Input.axes.Clear();
		Frames( 1, "Jump" );
		// Holding Jump brakes the rear wheel with 400 and leaves the front wheel free.
		Assert.Equal( 400, Wheel( "WheelRR" ).brakeTorque );
		Assert.Equal( 0, Wheel( "WheelFR" ).brakeTorque );
	}

	[Fact]
	public void SlipAboveATenthLoosensGripAndBelowKeepsIt()
	{
		Load( 0 );
		Wheel( "WheelRL" ).forwardSlip = 0.5f;
		Wheel( "WheelRR" ).forwardSlip = 0.3f;
		Frames( 1 );
		// The wheel at 0.5 slip loses most of its forward stiffness and nearly all of its sideways
		// stiffness, while the wheel at 0.3 keeps full stiffness of 1.
		Assert.Equal( 0.286, Wheel( "WheelRL" ).forwardFriction.stiffness, 3 );
		Assert.Equal( 0.0067, Wheel( "WheelRL" ).sidewaysFriction.stiffness, 4 );
		Assert.Equal( 1, Wheel( "WheelRR" ).forwardFriction.stiffness );
		Assert.Equal( 1, Wheel( "WheelRR" ).sidewaysFriction.stiffness );
	}

	[Fact]
	public void GraphicalWheelTurnsWithTheRpm()
	{
		Load( 0 );
		Wheel( "WheelRL" ).rpm = 60;
		Frames( 1 );
		// 60 rpm is one turn a second, so 360 × 0.02 = 7.2 degrees a frame, and a second frame
		// doubles it to 14.4.
		Assert.Equal( 7.2, Find( "WheelRLMesh" ).transform.eulerAngles.x, 3 );
		Frames( 1 );
		Assert.Equal( 14.4, Find( "WheelRLMesh" ).transform.eulerAngles.x, 3 );
	}

	[Fact]
	public void SteeringWheelTurnsWithAAndD()
	{
		Load( 0 );
		Transform steeringWheel = Find( "SteeringWheel" ).transform;
		Frames( 10, "d" );
		// The wheel turns one degree a frame: ten frames of d give 10, a and d together cancel,
		// and twenty frames of a take it to -10, which reads as 350.
		Assert.Equal( 10, steeringWheel.eulerAngles.y, 3 );
		Frames( 10, "a", "d" );
		Assert.Equal( 10, steeringWheel.eulerAngles.y, 3 );
		Frames( 20, "a" );
		Assert.Equal( 350, steeringWheel.eulerAngles.y, 3 );
	}

	// The car off its start pose and turned, its wheels as the host sets them.
	static GameObject LoadMovedCar( float rpm, bool grounded )
	{
		// The pose and wheel state are set before any frame has run the car's scripts.
		Load( 0 );
		GameObject car = Find( "Car" );
		foreach ( WheelCollider wheel in car.transform.GetComponentsInChildren( typeof( WheelCollider ) ) )
		{
			wheel.rpm = rpm;
			wheel.isGrounded = grounded;
		}
		car.transform.position = new Vector3( 5, 0, 7 );
		car.transform.rotation = Quaternion.Euler( 0, 30, 0 );
		return car;
	}

	[Fact]
	public void StuckCarIsResetToItsStart()
	{
		GameObject car = LoadMovedCar( 20, true );
		// 245 frames are 4.9 s and 255 are 5.1 s, so the reset comes at about five seconds.
		Frames( 245 );
		Near( new Vector3( 5, 0, 7 ), car.transform.position );
		Frames( 10 );
		Near( Vector3.zero, car.transform.position );
		Near( Vector3.zero, car.transform.eulerAngles );
		Near( Vector3.zero, car.rigidbody.velocity );
	}

	[Fact]
	public void AirborneCarIsResetAndOneWithoutAStartIsLiftedLevel()
	{
		GameObject car = LoadMovedCar( 0, false );
		car.GetComponent<RestartWhenStuck>().startPosition = null;
		Frames( 255 );
		// With no start position, the car stays above its own x and z, is lifted to about 3 and is
		// levelled.
		Assert.InRange( car.transform.position.y, 2.9f, 3 );
		Near( new Vector3( 5, 0, 7 ), new Vector3( car.transform.position.x, 0, car.transform.position.z ) );
		Near( Vector3.zero, car.transform.eulerAngles );
	}

	[Fact]
	public void MovingCarIsNotReset()
	{
		GameObject car = LoadMovedCar( 20, true );
		car.rigidbody.velocity = new Vector3( 0, 0, 10 );
		Frames( 300 );
		// Ten units a second for six seconds would cover 60 from z = 7, so passing 50 shows the
		// car kept moving and was not put back.
		Assert.True( car.transform.position.z > 50 );
	}

	[Fact]
	public void PGetsOutOfAndBackIntoTheCar()
	{
		Load( 0 );
		GameObject car = Find( "Car" ), player = Find( "Player" );
		car.transform.position = new Vector3( 10, 0, 5 );
		car.transform.rotation = Quaternion.Euler( 0, 90, 0 );
		Frames( 1, "p" );
		GameObject[] wheels = { Find( "WheelFL" ), Find( "WheelFR" ), Find( "WheelRL" ), Find( "WheelRR" ) };
		Assert.False( Get<Camera>( "CarCam" ).enabled );
		Assert.False( car.GetComponent<Car>().enabled );
		Assert.False( car.GetComponent<RestartWhenStuck>().enabled );
		Assert.True( car.rigidbody.isKinematic );
		Assert.All( wheels, w => Assert.True( w.GetComponent<WheelCollider>().isTrigger ) );
		Assert.False( Get<SteeringWheel>( "SteeringWheel" ).enabled );
		Assert.True( player.active && Find( "PlayerCam" ).active );
		// At a yaw of 90 the car's forward is world +x, and the walker appears 4 units along it.
		Near( new Vector3( 14, 0, 5 ), player.transform.position );
		Frames( 1 );
		// The walker only takes the car's yaw on the frame after the switch.
		Assert.Equal( 90, player.transform.eulerAngles.y, 3 );

		Frames( 1, "p" );
		Assert.True( Get<Camera>( "CarCam" ).enabled && car.GetComponent<Car>().enabled && car.GetComponent<RestartWhenStuck>().enabled );
		Assert.False( car.rigidbody.isKinematic );
		Assert.All( wheels, w => Assert.False( w.GetComponent<WheelCollider>().isTrigger ) );
		Assert.True( Get<SteeringWheel>( "SteeringWheel" ).enabled );
		Assert.False( player.active || Find( "PlayerCam" ).active );
	}

	[Fact]
	public void OEjectsTheWalkerBesideTheStoppedCar()
	{
		Load( 1 );
		GameObject car = Find( "Car" ), player = Find( "Player" );
		car.transform.rotation = Quaternion.Euler( 0, 45, 0 );
		car.rigidbody.velocity = new Vector3( 0, 0, 5 );
		Frames( 1, "o" );
		// The key frame does not finish the switch: the car is still active here and is only
		// hidden on the next frame.
		Assert.True( car.active );
		Frames( 1 );
		Assert.True( Get<Camera>( "PlayerCam" ).enabled && Get<MouseLook>( "PlayerCam" ).enabled );
		Assert.True( player.GetComponent<MouseLook>().enabled && player.GetComponent<CharacterController>().enabled && player.GetComponent<FPSWalker>().enabled );
		Assert.False( car.active || Find( "CarCam" ).active || car.GetComponent<Car>().enabled );
		Near( Vector3.zero, car.rigidbody.velocity );
		Near( car.transform.position, player.transform.position );
		// The walker's look yaw takes the car's yaw of 45 degrees.
		Assert.Equal( 45, player.GetComponent<MouseLook>().rotationX, 3 );
		Assert.True( Find( "EntryZone" ).active && Find( "EjectInstructions" ).active );
		Assert.False( Find( "Eject" ).active );
	}

	[Fact]
	public void EntryZoneShowsThePromptToThePlayerOnly()
	{
		Load( 1 );
		Find( "EntryZone" ).active = true;
		Find( "Car" ).rigidbody.velocity = new Vector3( 0, 0, 5 );
		Frames( 1 );
		Assert.Equal( 0.5f, Find( "Car" ).rigidbody.sleepVelocity );
		Near( Vector3.zero, Find( "Car" ).rigidbody.velocity );
		Touch( "EntryZone", "Car" );
		Assert.False( Find( "Instructions" ).active );
		Touch( "EntryZone", "Player" );
		// The prompt responds only to the Player: the car entering or leaving changes nothing, and
		// just one InZone line and one OutZone line are logged.
		Assert.True( Find( "Instructions" ).active );
		Touch( "EntryZone", "Car", false );
		Assert.True( Find( "Instructions" ).active );
		Touch( "EntryZone", "Player", false );
		Assert.False( Find( "Instructions" ).active );
		Assert.Equal( new[] { "InZone", "OutZone" }, Printed().Where( l => l.EndsWith( "Zone" ) ) );
	}
}
