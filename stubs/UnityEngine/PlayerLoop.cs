// Stand-in for Unity's player loop (UnityEngine is not available here): the host calls Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeTime;
			public int frame;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static int frameCount;

		public static void Reset()
		{
			UnloadAll();
			frameCount = 0;
			Time.time = 0;
			Input.keys.Clear();
			Input.previous.Clear();
			Input.axes.Clear();
			GUI.click = null;
			Application.quit = false;
			Application.loading = null;
		}

		public static void Frame()
		{
			Time.time = frameCount++ * Time.deltaTime;
			// Awake of every new component first, then Start and Main of the enabled ones.
			MonoBehaviour[] fresh = Active<MonoBehaviour>().Where( b => !b.awoken ).ToArray();
			foreach ( MonoBehaviour behaviour in fresh )
			{
				behaviour.awoken = true;
				Call( behaviour, "Awake" );
			}
			foreach ( MonoBehaviour behaviour in Active<MonoBehaviour>().Where( b => b.enabled && !b.started ) )
			{
				behaviour.started = true;
				Call( behaviour, "Start" );
				Call( behaviour, "Main" );
			}
			Each( "FixedUpdate" );
			Physics.Step();
			Each( "Update" );
			foreach ( Coroutine coroutine in coroutines.ToArray() )
				if ( !coroutine.owner )
					coroutines.Remove( coroutine );
				else if ( coroutine.frame < frameCount && Time.time >= coroutine.resumeTime - 1e-4f )
					Step( coroutine );
			Each( "OnGUI" );
			foreach ( Object obj in destroying.ToArray() )
				Remove( obj );
			destroying.Clear();
			if ( Application.loading.HasValue )
			{
				int level = Application.loading.Value;
				Application.loading = null;
				UnloadAll();
				Application.levelBuilder( level );
			}
			GUI.click = null;
			Input.previous = new HashSet<string>( Input.keys );
		}

		// The components of a type on active objects, as a copy that the caller may change the scene under.
		internal static T[] Active<T>() where T : Component
		{
			return objects.Where( o => o.active ).SelectMany( o => o.components.OfType<T>() ).ToArray();
		}

		static void Each( string message )
		{
			foreach ( MonoBehaviour behaviour in Active<MonoBehaviour>() )
				if ( behaviour.enabled && behaviour.gameObject.active && behaviour )
					Call( behaviour, message );
		}

		// Messages are found by name, with no or one parameter; one that returns IEnumerator runs as a coroutine.
		// A physics message names its parameter's type: Unity ignores a handler whose parameter is of another.
		internal static void Call( MonoBehaviour target, string message, object argument = null, Type parameterType = null )
		{
			MethodInfo method = target.GetType().GetMethod( message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
			if ( method == null )
				return;
			ParameterInfo[] parameters = method.GetParameters();
			if ( parameterType != null && parameters.Length == 1 && parameters[ 0 ].ParameterType != parameterType )
			{
				Debug.Log( "Script error: " + message + ". This message parameter has to be of type: " + parameterType.Name + ". The message will be ignored." );
				return;
			}
			IEnumerator routine = method.Invoke( target, parameters.Length == 0 ? null : new[] { argument } ) as IEnumerator;
			if ( routine != null )
				StartCoroutine( target, routine );
		}

		// Runs to the first yield at once, as Unity does.
		internal static void StartCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add( coroutine );
			Step( coroutine );
		}

		static void Step( Coroutine coroutine )
		{
			coroutine.frame = frameCount;
			if ( !coroutine.routine.MoveNext() )
			{
				coroutines.Remove( coroutine );
				return;
			}
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeTime = Time.time + ( wait != null ? wait.seconds : 0 );
		}

		static void Remove( Object obj )
		{
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if ( gameObject == null )
			{
				( (Component)obj ).gameObject.components.Remove( (Component)obj );
				return;
			}
			objects.Remove( gameObject );
			foreach ( Component component in gameObject.components )
				component.destroyed = true;
			foreach ( Transform child in gameObject.transform.children )
				Remove( child.gameObject );
		}

		static void UnloadAll()
		{
			foreach ( GameObject gameObject in objects.ToArray() )
				Remove( gameObject );
			destroying.Clear();
			coroutines.Clear();
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}

	// The host sets the keys and buttons held and the axes each frame.
	public static class Input
	{
		public static readonly HashSet<string> keys = new HashSet<string>();
		internal static HashSet<string> previous = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey( string name ) { return keys.Contains( name ); }
		public static bool GetKeyDown( string name ) { return keys.Contains( name ) && !previous.Contains( name ); }
		public static bool GetKeyUp( string name ) { return !keys.Contains( name ) && previous.Contains( name ); }
		public static bool GetButton( string buttonName ) { return keys.Contains( buttonName ); }
		public static bool anyKeyDown { get { return keys.Any( k => !previous.Contains( k ) ); } }

		public static float GetAxis( string axisName )
		{
			float value;
			return axes.TryGetValue( axisName, out value ) ? value : 0;
		}
	}

	public static class Application
	{
		// The host's builder of each level, as the scene files would load them.
		public static Action<int> levelBuilder;
		public static bool quit;
		internal static int? loading;

		public static void OpenURL( string url ) { Console.WriteLine( "OpenURL " + url ); }
		public static void LoadLevel( int index ) { loading = index; }
		public static void Quit() { quit = true; }
	}
}
