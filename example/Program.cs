/*
 * Runs the game as a console loop. Main loads the level named by the first argument (0 if there is
 * none), runs one frame, then reads standard input until it ends or Application.quit is set.
 * RunLine turns each line's space-separated words into held keys, axis values, a click, contacts,
 * field settings and a frame count, runs those frames, and may print one object. An exception from
 * a line is printed and the loop goes on. The screen summary is printed only when it differs from
 * the last one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The host's part: loads the level named by the first argument and runs one frame for each typed line.
public static class Program
{
	public static void Main( string[] args )
	{
		// The invariant culture makes float.Parse, Convert.ChangeType and the printed numbers use
		// '.' whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Level.Register();
		Application.LoadLevel( args.Length > 0 ? int.Parse( args[ 0 ] ) : 0 );
		PlayerLoop.Frame();
		string screen = null, line = null;
		do
		{
			try
			{
				if ( line != null )
					RunLine( line );
			}
			catch ( Exception e )
			{
				Console.WriteLine( "error: " + ( e.InnerException ?? e ).Message );
			}
			string now = ScreenShows();
			if ( now != screen )
				Console.WriteLine( screen = now );
		}
		while ( !Application.quit && ( line = Console.ReadLine() ) != null );
	}

	static void RunLine( string line )
	{
		// Keys and axes hold only for this line's frames, so a line that names none releases them
		// all.
		Input.keys.Clear();
		Input.axes.Clear();
		int frames = 1;
		string show = null;
		foreach ( string word in line.Split( ' ', StringSplitOptions.RemoveEmptyEntries ) )
		{
			// A word is either a key name alone or name=value split at the first '='. Examples:
			// "Mouse_X=3" sets the axis "Mouse X"; "wait=0.5" runs 25 frames if Time.deltaTime is
			// 0.02; "click=512,384" clicks there; "enter=Player,EntryZone" reports a contact;
			// "Eject.TriggerZone=EntryZone" sets a field.
			string[] pair = word.Split( '=', 2 );
			string[] values = pair.Length > 1 ? pair[ 1 ].Split( ',' ) : null;
			if ( pair.Length == 1 )
				Input.keys.Add( word );
			else if ( pair[ 0 ] == "click" )
				GUI.click = new Vector3( float.Parse( values[ 0 ] ), float.Parse( values[ 1 ] ), 0 );
			else if ( pair[ 0 ] == "enter" || pair[ 0 ] == "exit" )
				Physics.Contact( Find( values[ 0 ] ), Find( values[ 1 ] ), pair[ 0 ] == "enter" );
			else if ( pair[ 0 ] == "wait" )
				frames = Math.Max( 1, (int)Math.Round( float.Parse( pair[ 1 ] ) / Time.deltaTime ) );
			else if ( pair[ 0 ] == "show" )
				show = pair[ 1 ];
			else if ( pair[ 0 ].Contains( '.' ) )
				Set( pair[ 0 ].Split( '.' ), pair[ 1 ] );
			else
				Input.axes[ pair[ 0 ].Replace( '_', ' ' ) ] = float.Parse( pair[ 1 ] );
		}
		// The frames stop early if a script sets Application.quit.
		for ( int i = 0; i < frames && !Application.quit; i++ )
			PlayerLoop.Frame();
		if ( show != null )
			Show( Find( show ) );
	}

	static GameObject Find( string name )
	{
		// Inactive objects are searched too, and the first object with the name wins.
		GameObject found = UnityEngine.Object.FindObjectsOfType( typeof( GameObject ) ).Cast<GameObject>().FirstOrDefault( o => o.name == name );
		if ( found == null )
			throw new ArgumentException( "no object " + name );
		return found;
	}

	// Object.field=value: a public field of the object or of one of its components, as the host's wheel and body states.
	static void Set( string[] path, string value )
	{
		GameObject gameObject = Find( path[ 0 ] );
		// The GameObject is tried before its components, and the first owner with a public field
		// of that name is used. First throws if none has one.
		object owner = gameObject.GetComponents( typeof( Component ) ).Prepend<object>( gameObject ).First( o => o.GetType().GetField( path[ 1 ] ) != null );
		FieldInfo field = owner.GetType().GetField( path[ 1 ] );
		field.SetValue( owner, Parse( field.FieldType, value ) );
	}

	static object Parse( Type type, string value )
	{
		if ( type == typeof( Vector3 ) )
		{
			float[] v = value.Split( ',' ).Select( float.Parse ).ToArray();
			return new Vector3( v[ 0 ], v[ 1 ], v[ 2 ] );
		}
		// References are written as object names, with "none" for null. For a component type, the
		// named object's first component of that type is used.
		if ( typeof( UnityEngine.Object ).IsAssignableFrom( type ) )
			return value == "none" ? null : type == typeof( GameObject ) ? Find( value ) : (object)Find( value ).GetComponent( type );
		// Other field types, such as float, int, bool and string, go through Convert.ChangeType.
		return Convert.ChangeType( value, type );
	}

	static void Show( GameObject gameObject )
	{
		Console.WriteLine( "{0} active={1} position={2} euler={3}", gameObject.name, gameObject.active, gameObject.transform.position, gameObject.transform.eulerAngles );
		// Skip(1) leaves out the Transform, which is always the first component and whose pose the
		// line above already printed.
		foreach ( Component component in gameObject.GetComponents( typeof( Component ) ).Skip( 1 ) )
		{
			FieldInfo[] fields = component.GetType().GetFields( BindingFlags.Public | BindingFlags.Instance );
			Console.WriteLine( "  " + component.GetType().Name + string.Concat( fields.Select( f => " " + f.Name + "=" + Format( f.GetValue( component ) ) ) ) );
		}
	}

	static string Format( object value )
	{
		// Floats get at most four decimals and Unity objects print by name, the same form Set
		// accepts back.
		if ( value is float )
			return ( (float)value ).ToString( "0.####" );
		if ( value is UnityEngine.Object )
			return ( (UnityEngine.Object)value ).name;
		return value == null ? "none" : value.ToString();
	}

	// The cameras that render and the texts on show.
	static string ScreenShows()
	{
		// A text counts only while its behaviour is enabled and its object is active.
		var texts = UnityEngine.Object.FindObjectsOfType( typeof( GUIText ) ).Cast<GUIText>().Where( t => t.enabled && t.active ).Select( t => t.text );
		return "screen: " + string.Join( ", ", Camera.allCameras.Select( c => c.name ) ) + " | " + string.Join( " | ", texts );
	}
}
