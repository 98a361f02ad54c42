/*
 * Switches rendering between two cameras while key 1 or 2 is held, enabling one and disabling the
 * other.
 */
using UnityEngine;

public class CameraUpdater2 : MonoBehaviour
{
	public Camera camera0;
	public Camera camera1;

    void Update()
    {
        if (Input.GetKey("1"))
        {
            camera1.enabled = false;
            camera0.enabled = true;
        }

        // Checked after key 1, so holding both keys leaves camera1 enabled.
        if (Input.GetKey("2"))
        {
            camera1.enabled = true;
            camera0.enabled = false;
        }
    }
}
