// Stand-in for the Standard Assets SmoothRandom class (not available here): smooth fractal noise over time.
using UnityEngine;

public static class SmoothRandom
{
	// Each axis in 0..1, changing smoothly with Time.time * speed.
	public static Vector3 GetVector3( float speed )
	{
		float time = Time.time * speed;
		return new Vector3( Fractal( time ), Fractal( time + 101.3f ), Fractal( time + 257.9f ) );
	}

	// Three octaves of value noise, each at twice the frequency and half the weight of the last.
	static float Fractal( float time )
	{
		float sum = 0, weight = 0.5f, total = 0;
		for ( int octave = 0; octave < 3; octave++ )
		{
			sum += Noise( time * ( 1 << octave ) ) * weight;
			total += weight;
			weight /= 2;
		}
		return sum / total;
	}

	static float Noise( float time )
	{
		int cell = (int)System.Math.Floor( time );
		float t = time - cell;
		return Mathf.Lerp( Hash( cell ), Hash( cell + 1 ), t * t * ( 3 - 2 * t ) );
	}

	static float Hash( int cell )
	{
		uint h = (uint)cell * 2654435761u;
		h ^= h >> 15;
		h *= 2246822519u;
		h ^= h >> 13;
		return ( h & 0xffffff ) / (float)0xffffff;
	}
}
