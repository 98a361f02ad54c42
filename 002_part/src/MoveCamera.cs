/*
 * Flies the attached camera through the waypoints in order: Awake snaps it to the first and
 * targets the second, then Update blends position and rotation toward each next waypoint over that
 * waypoint's time, advancing on arrival.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MoveCamera : MonoBehaviour
{
	public CameraWaypoint[] waypoints;
	int currentWaypoint;
	float timeAtLastWaypoint;
	
	
	// Use this for initialization
	void Awake ()
	{
		if(waypoints.Length>0)
		{
			camera.transform.position = waypoints[currentWaypoint].transform.position;
			camera.transform.rotation = waypoints[currentWaypoint].transform.rotation;
			currentWaypoint++;
			timeAtLastWaypoint = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(waypoints.Length>currentWaypoint)
		{
			// With time 5 and 2.5 seconds elapsed, this is 0.5, halfway.
			float lerpCoef = (Time.time-timeAtLastWaypoint)/waypoints[currentWaypoint].time;
			
			lerpCoef = Mathf.Clamp01(lerpCoef);
			
			// Awake already advanced the index to 1, so the previous waypoint always exists here.
			Transform start = waypoints[currentWaypoint-1].transform;
			Transform end = waypoints[currentWaypoint].transform;
			
			camera.transform.position = Vector3.Lerp(start.position, end.position, lerpCoef);
			
			camera.transform.rotation = Quaternion.Lerp(start.rotation,end.rotation,lerpCoef);
			if(lerpCoef>=1)
			{
				currentWaypoint++;
				timeAtLastWaypoint = Time.time;
			}
		}
		else
		{
			// Past the last waypoint, or with at most one, Update stops running.
			enabled = false;
		}
		
	}
}
