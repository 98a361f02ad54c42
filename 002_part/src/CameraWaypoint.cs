/*
 * Marks a camera pose and how long reaching it takes; when selected in the editor, it puts the
 * main camera on this pose, then restores it.
 */
using UnityEngine;

public class CameraWaypoint : MonoBehaviour {
	
	/// <summary>
	/// Seconds for the camera's move from the previous waypoint to this one.
	/// </summary>
	public float time = 5.0f;
	
	void OnDrawGizmosSelected ()
    {
        Camera oldCamera = Camera.main;
        Vector3 oldPosition = oldCamera.transform.position;
        Quaternion oldRotation = oldCamera.transform.rotation;
        oldCamera.transform.position = transform.position;
        oldCamera.transform.rotation = transform.rotation;
        // At 1920x1080 this gives 0.3, so the corner viewport below starts at y 0.685.
        float cameraHeight = Screen.width/16f*9f/Screen.height*0.3f; //ultra wide hax
        oldCamera.rect = new Rect(0.69f, 1-cameraHeight * 1.05f, 0.3f, cameraHeight);
        oldCamera.rect = new Rect(0, 0, 1, 1);
        oldCamera.transform.position = oldPosition;
        oldCamera.transform.rotation = oldRotation;
    }
}
