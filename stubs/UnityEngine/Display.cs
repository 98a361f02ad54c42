// Stand-in for what Unity draws and plays (UnityEngine is not available here): no renderer and no clips, only the state
// the scripts set, which the host reads to tell what the screen shows.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect( 0, 0, 1, 1 );

		// The enabled cameras on active objects, which render.
		public static Camera[] allCameras
		{
			get { return PlayerLoop.Active<Camera>().Where( c => c.enabled ).ToArray(); }
		}

		public static Camera main { get { return allCameras.FirstOrDefault( c => c.CompareTag( "MainCamera" ) ); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		// The clips are art we lack, so the level sets their lengths.
		public float length;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[ string name ]
		{
			get
			{
				if ( !states.ContainsKey( name ) )
					states[ name ] = new AnimationState();
				return states[ name ];
			}
		}

		public void CrossFade( string animation, float fadeLength ) { playing = animation; }
		public bool IsPlaying( string name ) { return playing == name; }
	}

	public class GUISkin : Object { }

	public class Texture2D : Object
	{
		public Texture2D( int width, int height ) { }
	}

	public static class GUI
	{
		public static GUISkin skin;
		// Set by the host for the frame of a click, in GUI points from the top left.
		public static Vector3? click;

		public static bool Button( Rect position, string text ) { return click.HasValue && position.Contains( click.Value ); }
		public static bool Button( Rect position, Texture2D image ) { return Button( position, "" ); }
		public static void Box( Rect position, string text ) { }
	}

	public static class Screen
	{
		public const int width = 1024, height = 768;
	}
}
