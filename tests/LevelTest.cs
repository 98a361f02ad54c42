/*
 * Gives each test class its own console capture and helpers that run frames, find objects by name
 * and compare positions. PlayerLoop, Input and the console are shared statics, so the assembly
 * runs its tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Loads the example's level through the stand-in's Application and runs the player loop as the host does.
public abstract class LevelTest
{
	protected readonly StringWriter output = new StringWriter();

	protected LevelTest()
	{
		Console.SetOut( output );
	}

	protected static void Load( int level )
	{
		// The level is built at the end of the frame that LoadLevel queues, so its scripts only
		// Awake and Start on the next frame.
		PlayerLoop.Reset();
		Level.Register();
		Application.LoadLevel( level );
		PlayerLoop.Frame();
	}

	// Runs frames with these keys held, then none.
	protected static void Frames( int count, params string[] keys )
	{
		// Input.previous copies the held keys after each frame, so GetKeyDown fires only in the
		// first of these frames, and clearing them makes the next frame report GetKeyUp.
		Input.keys.UnionWith( keys );
		for ( int i = 0; i < count; i++ )
			PlayerLoop.Frame();
		Input.keys.Clear();
	}

	protected static GameObject Find( string name )
	{
		return (GameObject)UnityEngine.Object.FindObjectsOfType( typeof( GameObject ) ).FirstOrDefault( o => o.name == name );
	}

	protected static T Get<T>( string name ) where T : Component
	{
		return Find( name ).GetComponent<T>();
	}

	protected static void Touch( string target, string other, bool begins = true )
	{
		Physics.Contact( Find( target ), Find( other ), begins );
	}

	protected string[] Printed()
	{
		return output.ToString().Split( Environment.NewLine, StringSplitOptions.RemoveEmptyEntries );
	}

	protected static void Near( Vector3 expected, Vector3 actual )
	{
		Assert.True( Vector3.Distance( expected, actual ) < 0.01f, "expected " + expected + ", was " + actual );
	}
}
