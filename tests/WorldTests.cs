/*
 * Checks the scene's creatures and set pieces on level 0: the emu's choice of threat and pace, its
 * animation cycle, the trigger volumes that turn emus, show the fence and the boundary or swap the
 * town's detail, the idle cutscene and the moving props. Contacts come in through Touch, and time
 * passes in frames of 0.02 s, so 50 frames make a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : LevelTest
{
	// The other emu is switched off so that only this one logs.
	static EmuAI LoadEmu( float z )
	{
		Load( 0 );
		Find( "BlueyPREFAB" ).active = false;
		EmuAI emu = Get<EmuAI>( "BlueyAIPREFAB" );
		emu.transform.position = new Vector3( 0, 0, z );
		return emu;
	}

	[Fact]
	public void EmuFleesTheCarWhileDrivingElseThePlayer()
	{
		EmuAI emu = LoadEmu( 150 );
		Find( "Player" ).transform.position = new Vector3( 0, 0, 140 );
		Frames( 3 );
		// While the car is driving it is the threat, so the player only 10 units away does not
		// make the emu run, and the pace is the walking -0.5.
		Assert.Equal( -0.5f, emu.EmuSpeed );
		Assert.True( Get<Animation>( "BlueyAIPREFABMesh" ).IsPlaying( "Walk" ) );
		// It turns its local z toward the car, so walking along -z takes it away.
		Frames( 1000 );
		Assert.True( Vector3.Distance( emu.transform.position, Find( "Car" ).transform.position ) > 150 );
		// With the vehicle inactive the player becomes the threat, and within 110 frames the emu
		// runs at -1.5.
		Get<GARROVIAVehicleManager>( "VehicleManager" ).vehicleActive = false;
		Frames( 110 );
		Assert.Equal( -1.5f, emu.EmuSpeed );
		Assert.True( Get<Animation>( "BlueyAIPREFABMesh" ).IsPlaying( "Run" ) );
		// Running, it turns each frame toward its flight heading of 12 degrees; how soon depends on the random run lengths.
		for ( int i = 0; i < 400 && emu.transform.eulerAngles.y > 30; i++ )
			Frames( 1 );
		Assert.InRange( emu.transform.eulerAngles.y, 0, 30 );
	}

	[Theory]
	[InlineData( 150, -0.5f, "Walk" )]
	[InlineData( 100, -0.05f, "CautiousWalk" )]
	[InlineData( 50, -1.5f, "Run" )]
	public void EmuPaceFollowsTheThreatsRangeAndIsPushedAtMostOneAStep( float z, float speed, string logged )
	{
		EmuAI emu = LoadEmu( z );
		Frames( 3 );
		// The pace is set within three frames. After that, the velocity along z changes by at most
		// one a frame, with a small margin for float rounding, until the local forward velocity
		// equals the pace.
		Assert.Equal( speed, emu.EmuSpeed );
		for ( int i = 0; i < 5; i++ )
		{
			float before = emu.rigidbody.velocity.z;
			Frames( 1 );
			Assert.InRange( emu.rigidbody.velocity.z - before, -1.0001f, 1.0001f );
		}
		Assert.Equal( speed, ( Quaternion.Inverse( emu.transform.rotation ) * emu.rigidbody.velocity ).z, 2 );
		Frames( 400 );
		// Within 400 more frames the name of the pace's animation is logged, and the cautious pace
		// also leads to Stretch.
		Assert.Contains( logged, Printed() );
		if ( logged == "CautiousWalk" )
			Assert.Contains( "Stretch", Printed() );
	}

	[Fact]
	public void EmuAnimationsCycleRunWalkCautiousWalkStretch()
	{
		Load( 0 );
		Find( "BlueyAIPREFAB" ).active = false;
		EmuAnimations emu = Get<EmuAnimations>( "BlueyPREFAB" );
		List<float> speeds = new List<float>();
		// Frames run until Stretch is logged or 400 have passed, and the pace is recorded only
		// when it changes.
		for ( int i = 0; i < 400 && !Printed().Contains( "Stretch" ); i++ )
		{
			Frames( 1 );
			if ( speeds.Count == 0 || speeds.Last() != emu.EmuSpeed )
				speeds.Add( emu.EmuSpeed );
		}
		Assert.Equal( new[] { -1f, -0.1f, -1f, 0f, -1f }, speeds );
		// The first logged line is skipped, and the remaining names must come in this order.
		Assert.Equal( new[] { "Run", "Walk", "CautiousWalk", "Stretch" }, Printed().Skip( 1 ) );
	}

	[Fact]
	public void TurnaroundTriggerTurnsOnlyTheNamedEmus()
	{
		Load( 0 );
		Frames( 1 );
		Assert.False( Get<Renderer>( "TurnaroundTrigger" ).enabled );
		float aiYaw = Find( "BlueyAIPREFAB" ).transform.eulerAngles.y;
		Touch( "TurnaroundTrigger", "BlueyPREFAB" );
		Touch( "TurnaroundTrigger", "BlueyAIPREFAB" );
		Assert.Equal( 120, Find( "BlueyPREFAB" ).transform.eulerAngles.y, 3 );
		// Each named emu turns 120 degrees from its own heading, wrapped into the range 0 to 360.
		Assert.Equal( ( aiYaw + 120 ) % 360, Find( "BlueyAIPREFAB" ).transform.eulerAngles.y, 3 );

		GameObject clone = (GameObject)Object.Instantiate( Find( "BlueyPREFAB" ), Vector3.zero, Quaternion.identity );
		Touch( "TurnaroundTrigger", clone.name );
		Touch( "TurnaroundTrigger", "Car" );
		// The clone, which has a different name, and the car are not turned.
		Near( Vector3.zero, clone.transform.eulerAngles );
		Near( Vector3.zero, Find( "Car" ).transform.eulerAngles );
	}

	[Fact]
	public void FenceShowsForAnythingButAnEmuAndHidesFiveSecondsAfter()
	{
		Load( 0 );
		Renderer fence = Get<Renderer>( "Fence" );
		Frames( 1 );
		Assert.False( fence.enabled );
		Touch( "Fence", "BlueyPREFAB" );
		Assert.False( fence.enabled );
		// An emu leaves the fence hidden but is turned to face the other way, at 180 degrees.
		Assert.Equal( 180, Find( "BlueyPREFAB" ).transform.eulerAngles.y, 3 );

		Touch( "Fence", "Car" );
		Assert.True( fence.enabled );
		Assert.Equal( 180, Find( "Car" ).transform.eulerAngles.y, 3 );
		Touch( "Fence", "Car", false );
		// Counting from the end of the contact, the fence is still shown at 245 frames (4.9 s) and
		// is hidden by 255 (5.1 s).
		Frames( 245 );
		Assert.True( fence.enabled );
		Frames( 10 );
		Assert.False( fence.enabled );
	}

	[Fact]
	public void BoundaryFlashesWhenThePlayerWalksIntoIt()
	{
		Load( 0 );
		// The walker becomes active on the p frame, and its scripts wake and start on the next
		// frame.
		Frames( 1, "p" );
		Frames( 1 );
		Touch( "Player", "Car" );
		Touch( "Player", "Boundary" );
		Assert.True( Get<Renderer>( "Boundary" ).enabled );
		// Touching the car logs nothing; only the boundary logs a line and shows itself.
		Assert.Equal( new[] { "CollisionWithPlayer" }, Printed().Where( l => l.StartsWith( "Collision" ) ) );
		Frames( 95 );
		Assert.True( Get<Renderer>( "Boundary" ).enabled );
		// The boundary stays shown after 95 more frames and is hidden by 105, about two seconds.
		Frames( 10 );
		Assert.False( Get<Renderer>( "Boundary" ).enabled );
	}

	[Fact]
	public void LodZonesSwapTheTownsDetail()
	{
		Load( 0 );
		Frames( 1 );
		Assert.False( Get<Renderer>( "HiResZone" ).enabled || Get<Renderer>( "LodZone" ).enabled );
		Touch( "HiResZone", "Car" );
		// Entering the inner zone shows the high-resolution town and hides the medium one. Leaving
		// it, and then the outer zone, steps down to medium and then low, and entering the outer
		// zone again returns to medium.
		Assert.True( Find( "TownHiRes" ).active && Find( "TownHiResMesh" ).active );
		Assert.False( Find( "TownMediumRes" ).active || Find( "TownMediumResMesh" ).active );
		Touch( "HiResZone", "Car", false );
		Assert.True( Find( "TownMediumResMesh" ).active );
		Assert.False( Find( "TownHiResMesh" ).active );
		Touch( "LodZone", "Car", false );
		Assert.True( Find( "TownLoResMesh" ).active );
		Assert.False( Find( "TownMediumResMesh" ).active );
		Touch( "LodZone", "Car" );
		Assert.True( Find( "TownMediumResMesh" ).active );
		Assert.False( Find( "TownLoResMesh" ).active );
		Frames( 1 );
		Assert.Equal( new[] { "Player has entered HiRes Zone", "Player has entered MediumRes Zone", "Player has entered LOD2 Zone which exists at (0.0, 0.0, 100.0)",
			"Player has entered LoRes Zone", "Player has entered LOD1 Zone which exists at (0.0, 0.0, 100.0)", "Player has entered MediumRes Zone" }, Printed().Skip( 1 ) );
	}

	[Fact]
	public void IdleStartsTheCutsceneAndInputEndsIt()
	{
		Load( 0 );
		Frames( 260 );
		// After 260 idle frames (5.2 s) the countdown object exists, but there is no cutscene
		// camera yet.
		GameObject countdown = Find( "CountdownToCutscene(Clone)" );
		Assert.True( countdown.active && countdown.GetComponent<GUIText>().enabled );
		Assert.Null( Find( "CutsceneCamera(Clone)" ) );
		Frames( 250 );
		// 250 frames later the countdown has been destroyed, so it reads false, and the cutscene
		// camera is among all cameras.
		Assert.False( countdown );
		Camera cutsceneCamera = Get<Camera>( "CutsceneCamera(Clone)" );
		Assert.Contains( cutsceneCamera, Camera.allCameras );
		float yaw = cutsceneCamera.transform.eulerAngles.y;
		Frames( 1 );
		// The cutscene camera turns 0.4 degrees about y each frame.
		Assert.Equal( yaw + 0.4f, cutsceneCamera.transform.eulerAngles.y, 3 );
		Frames( 1, "x" );
		// Any key, here x, removes both the camera and the countdown.
		Assert.Null( Find( "CutsceneCamera(Clone)" ) );
		Assert.Null( Find( "CountdownToCutscene(Clone)" ) );
	}

	[Fact]
	public void InputDuringTheCountdownStopsTheCutscene()
	{
		Load( 0 );
		Frames( 260 );
		Input.axes[ "Mouse X" ] = 1;
		Frames( 1 );
		// Mouse movement counts as input and removes the countdown at once, and no cutscene
		// follows.
		Assert.Null( Find( "CountdownToCutscene(Clone)" ) );
		Input.axes.Clear();
		Frames( 250 );
		Assert.Null( Find( "CutsceneCamera(Clone)" ) );
	}

	[Fact]
	public void BladesPropAndNoiseMoveTheirObjects()
	{
		Load( 0 );
		Transform blades = Find( "Blades" ).transform, prop = Find( "TumblingProp" ).transform, shaken = Find( "ShakenSign" ).transform;
		Vector3 propPosition = prop.position;
		Frames( 3 );
		Assert.True( shaken.GetComponent<NoiseMove>() );
		Vector3 offset = shaken.localPosition - new Vector3( 10, 2, 10 );
		// The shaken sign stays within 0.5 of its rest position (10, 2, 10) on each axis.
		Assert.True( Mathf.Max( Mathf.Abs( offset.x ), Mathf.Max( Mathf.Abs( offset.y ), Mathf.Abs( offset.z ) ) ) <= 0.5f );
		Vector3 angles = shaken.localRotation.eulerAngles;
		// Each angle is within 30 degrees of zero, and because Euler angles wrap, -30 reads as
		// 330.
		Assert.All( new[] { angles.x, angles.y, angles.z }, a => Assert.True( a <= 30 || a >= 330 ) );
		Assert.NotEqual( Vector3.zero, angles );

		Frames( 7 );
		// By ten frames both noise components are gone from the sign's component list, so
		// GetComponent finds neither.
		Assert.Null( shaken.GetComponent<NoiseMove>() );
		Assert.Null( shaken.GetComponent<NoiseRotation>() );
		// 144 degrees over ten frames is 14.4 degrees a frame.
		Assert.Equal( 144, blades.eulerAngles.y, 2 );
		Quaternion turn = Quaternion.identity;
		for ( int i = 0; i < 10; i++ )
			turn = turn * Quaternion.AngleAxis( 0.9f, Vector3.right ) * Quaternion.AngleAxis( 0.9f, Vector3.up ) * Quaternion.AngleAxis( 0.9f, Vector3.forward );
		Near( turn.eulerAngles, prop.eulerAngles );
		Assert.True( Vector3.Distance( propPosition, prop.position ) > 0.3f );
	}
}
