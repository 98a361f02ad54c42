/*
 * Drives the level-0 interface through clicks and held keys, and checks the menu buttons, the logo
 * links, the camera switch keys and the fly camera's path along its waypoints. Each test loads the
 * level afresh and then clicks or runs frames. The loaded objects only wake on the first frame
 * after Load, so that first click or key frame also runs their Awake and Start before OnGUI or
 * Update sees the input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InterfaceTests : LevelTest
{
	static void Click( float x, float y )
	{
		// PlayerLoop.Frame clears GUI.click when the frame ends, so each call is a click that
		// lasts exactly one frame.
		GUI.click = new Vector3( x, y, 0 );
		PlayerLoop.Frame();
	}

	[Fact]
	public void MenuResetsTheLevelAndQuits()
	{
		Load( 0 );
		Frames( 1 );
		GameObject car = Find( "Car" );
		car.transform.position = new Vector3( 5, 0, 5 );
		Click( 50, 30 );
		// The old Car reads false once the reload has destroyed it, and the Car found afterwards
		// is a fresh one at the origin.
		Assert.False( car );
		Near( Vector3.zero, Find( "Car" ).transform.position );
		Assert.False( Application.quit );
		Click( 50, 60 );
		Assert.True( Application.quit );
	}

	[Fact]
	public void LogosOpenTheirAddresses()
	{
		Load( 0 );
		Click( 50, 720 );
		Click( 150, 720 );
		// This click falls between the two logos and must open nothing, so only two OpenURL lines
		// are expected.
		Click( 95, 720 );
		Assert.Equal( new[] { "OpenURL http://partner-one.example/", "OpenURL http://partner-two.example/projects/telescope/" }, Printed().Where( l => l.StartsWith( "OpenURL" ) ) );
	}

	[Fact]
	public void KeysOneAndTwoSwitchTheCameraAndTwoWinsOverOne()
	{
		Load( 0 );
		Camera carCam = Get<Camera>( "CarCam" ), flyCam = Get<Camera>( "FlyCam" );
		Frames( 1, "2" );
		Assert.True( flyCam.enabled && !carCam.enabled );
		Frames( 1, "1" );
		Assert.True( carCam.enabled && !flyCam.enabled );
		Frames( 1, "1", "2" );
		Assert.True( flyCam.enabled && !carCam.enabled );
	}

	[Fact]
	public void FlyCamFollowsItsWaypointsThenStops()
	{
		Load( 0 );
		MoveCamera flyCam = Get<MoveCamera>( "FlyCam" );
		Transform[] waypoints = flyCam.waypoints.Select( w => w.transform ).ToArray();
		Frames( 1 );
		Near( waypoints[ 0 ].position, flyCam.transform.position );
		// Fifty frames of 0.02 s make one second, which brings the camera halfway from the first
		// waypoint to the second.
		Frames( 50 );
		Near( Vector3.Lerp( waypoints[ 0 ].position, waypoints[ 1 ].position, 0.5f ), flyCam.transform.position );
		Assert.True( flyCam.enabled );
		Frames( 200 );
		Near( waypoints[ 2 ].position, flyCam.transform.position );
		Near( waypoints[ 2 ].eulerAngles, flyCam.transform.eulerAngles );
		Assert.False( flyCam.enabled );

		Transform main = Camera.main.transform;
		Vector3 position = main.position;
		waypoints[ 1 ].gameObject.SendMessage( "OnDrawGizmosSelected", null );
		Assert.Equal( position, main.position );
		Assert.Equal( new Rect( 0, 0, 1, 1 ), Camera.main.rect );
	}

	[Fact]
	public void FlyCamWithOneOrNoWaypointStopsAtOnce()
	{
		Load( 0 );
		MoveCamera flyCam = Get<MoveCamera>( "FlyCam" );
		flyCam.waypoints = flyCam.waypoints.Take( 1 ).ToArray();
		Frames( 1 );
		Near( flyCam.waypoints[ 0 ].transform.position, flyCam.transform.position );
		Assert.False( flyCam.enabled );

		Load( 0 );
		flyCam = Get<MoveCamera>( "FlyCam" );
		Vector3 start = flyCam.transform.position;
		flyCam.waypoints = new CameraWaypoint[ 0 ];
		Frames( 1 );
		Assert.Equal( start, flyCam.transform.position );
		Assert.False( flyCam.enabled );
	}
}
