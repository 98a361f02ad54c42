/*
 * Draws a small menu in the top-left corner whose buttons reload the first scene or quit.
 */
using System;
using UnityEngine;

[Serializable]
public class themenus : MonoBehaviour
{
	public GUISkin mySkin;
	public void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.Box(new Rect(10, 10, 100, 70), string.Empty);
		if(GUI.Button(new Rect(20, 20, 80, 20), "Reset"))
			Application.LoadLevel(0);
		if(GUI.Button(new Rect(20, 50, 80, 20), "Quit"))
			Application.Quit();
	}
}
