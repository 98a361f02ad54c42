// Stand-in for Unity's math types (UnityEngine is not available here): only the members the scripts, the level and the tests call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public static Vector3 right { get { return new Vector3( 1, 0, 0 ); } }
		public static Vector3 forward { get { return new Vector3( 0, 0, 1 ); } }
		public static Vector3 fwd { get { return forward; } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt( sqrMagnitude ); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		public static Vector3 operator /( Vector3 a, float d ) { return new Vector3( a.x / d, a.y / d, a.z / d ); }

		public static float Distance( Vector3 a, Vector3 b ) { return ( a - b ).magnitude; }
		public static Vector3 Scale( Vector3 a, Vector3 b ) { return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z ); }
		public static Vector3 Cross( Vector3 a, Vector3 b ) { return new Vector3( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x ); }
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) { return a + ( b - a ) * Mathf.Clamp01( t ); }

		public override string ToString() { return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z ); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion( float x, float y, float z, float w ) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		public static Quaternion AngleAxis( float degrees, Vector3 axis )
		{
			float half = degrees * Mathf.Deg2Rad / 2;
			Vector3 v = axis.normalized * (float)Math.Sin( half );
			return new Quaternion( v.x, v.y, v.z, (float)Math.Cos( half ) );
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}
		public static Quaternion Euler( Vector3 euler ) { return Euler( euler.x, euler.y, euler.z ); }

		public Vector3 eulerAngles
		{
			get
			{
				float m02 = 2 * ( x * z + w * y ), m22 = 1 - 2 * ( x * x + y * y ), m12 = 2 * ( y * z - w * x );
				float m10 = 2 * ( x * y + w * z ), m11 = 1 - 2 * ( x * x + z * z );
				return new Vector3( Wrap( Math.Asin( Mathf.Clamp( -m12, -1, 1 ) ) ), Wrap( Math.Atan2( m02, m22 ) ), Wrap( Math.Atan2( m10, m11 ) ) );
			}
		}
		/// <summary>
		/// The angle is rounded to four decimal places before wrapping into 0..360, which Unity's
		/// eulerAngles does not do.
		/// </summary>
		static float Wrap( double radians ) { return Mathf.Repeat( (float)Math.Round( radians * Mathf.Rad2Deg, 4 ), 360 ); }

		public static Quaternion LookRotation( Vector3 forward )
		{
			if ( forward.sqrMagnitude < 1e-10f )
				return identity;
			forward = forward.normalized;
			return Euler( (float)-Math.Asin( forward.y ) * Mathf.Rad2Deg, (float)Math.Atan2( forward.x, forward.z ) * Mathf.Rad2Deg, 0 );
		}

		public static Quaternion Inverse( Quaternion q ) { return new Quaternion( -q.x, -q.y, -q.z, q.w ); }

		static float Dot( Quaternion a, Quaternion b ) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion Lerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			float s = Dot( a, b ) < 0 ? -t : t;
			Quaternion q = new Quaternion( a.x * ( 1 - t ) + b.x * s, a.y * ( 1 - t ) + b.y * s, a.z * ( 1 - t ) + b.z * s, a.w * ( 1 - t ) + b.w * s );
			float m = (float)Math.Sqrt( Dot( q, q ) );
			return new Quaternion( q.x / m, q.y / m, q.z / m, q.w / m );
		}

		public static Quaternion Slerp( Quaternion a, Quaternion b, float t )
		{
			t = Mathf.Clamp01( t );
			float cos = Dot( a, b ), sign = cos < 0 ? -1 : 1;
			cos *= sign;
			if ( cos > 0.9995f )
				return Lerp( a, b, t );
			double angle = Math.Acos( cos ), sin = Math.Sin( angle );
			float wa = (float)( Math.Sin( ( 1 - t ) * angle ) / sin ), wb = (float)( Math.Sin( t * angle ) / sin ) * sign;
			return new Quaternion( a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Vector3 u = new Vector3( q.x, q.y, q.z );
			Vector3 t = Vector3.Cross( u, v ) * 2;
			return v + t * q.w + Vector3.Cross( u, t );
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)( Math.PI / 180 );
		public const float Rad2Deg = (float)( 180 / Math.PI );

		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static float Pow( float f, float p ) { return (float)Math.Pow( f, p ); }
		public static float Sign( float f ) { return f >= 0 ? 1 : -1; }
		public static float Clamp( float value, float min, float max ) { return Math.Max( min, Math.Min( max, value ) ); }
		public static float Clamp01( float value ) { return Clamp( value, 0, 1 ); }
		public static float Lerp( float a, float b, float t ) { return a + ( b - a ) * Clamp01( t ); }
		public static float Repeat( float t, float length ) { return t - (float)Math.Floor( t / length ) * length; }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains( Vector3 point ) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// This never returns max, whereas Unity's float Random.Range can return max as well.
		/// </summary>
		public static float Range( float min, float max ) { return min + (float)generator.NextDouble() * ( max - min ); }
	}
}
